/*
 * Finds serial ports that can currently be opened and returns them as DictionaryItem entries,
 * either by name only or with a device caption read through WMI. A port is kept only if Open
 * succeeds, and it is closed straight after. Any exception drops that port silently.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Linq;
using System.Text.RegularExpressions;

namespace Data.Dictionary
{
    public static class SerialPortDictionary
    {
        //Method check all serial ports
        public static List<DictionaryItem> GetPorts()
        {
            List<DictionaryItem> result = new List<DictionaryItem>();
            foreach (string serialPortName in SerialPort.GetPortNames())
            {
                // A missing, busy or inaccessible port throws on Open. The empty catch skips that
                // port and the loop goes on.
                try
                {
                    SerialPort sp = new SerialPort(serialPortName);
                    sp.Open();
                    if (sp.IsOpen)
                    {
                        // Both arguments are strings, so the (name, description) constructor is
                        // chosen. Id stays null, and the port name becomes both Name and
                        // Description.
                        result.Add(new DictionaryItem(serialPortName, serialPortName));
                    }
                    sp.Close();
                }
                catch
                {
                }
            }
            return result;
        }
        
        //Method check all serial ports and makes list with description
        public static List<DictionaryItem> GetPortsWithDescription()
        {
            // Declaration of the default dictionary
            List<DictionaryItem> Ports = new List<DictionaryItem>();

            // get serial port list
            ManagementObjectSearcher Searcher = new ManagementObjectSearcher(@"root\CIMV2", @"Select * From Win32_PnPEntity Where ClassGuid = '{4D36E978-E325-11CE-BFC1-08002BE10318}'");

            foreach (ManagementObject Port in Searcher.Get())
            {
                if ((Port["Caption"]).ToString().Contains("(COM"))
                {
                    // Getting only port name
                    Regex PortNumRegEx = new Regex(@"\((?<Groups>COM\S+)\)");
                    var DescWOCOM = Port["Caption"].ToString();
                    string PName = null;
                    Match PortMatches;
                    PortMatches = PortNumRegEx.Match(DescWOCOM);
                    if (PortMatches.Success)
                    {
                        // For a caption such as Device (COM3), the named group captures COM3.
                        PName = PortMatches.Groups["Groups"].Value;
                        try
                        {
                            SerialPort sp = new SerialPort(PName);
                            sp.Open();
                            if (sp.IsOpen)
                            {
                                // Remove COM from description
                                var Desc = (Port["Caption"]).ToString().Remove((Port["Caption"]).ToString().IndexOf("(COM"), ((Port["Caption"]).ToString().Length - (Port["Caption"]).ToString().IndexOf("(COM")));
                                // Desc keeps the caption up to (COM. So Device (COM3) gives the
                                // Name "COM3  - Device " (the port name padded to five characters)
                                // and the Description COM3, again with Id null.
                                Ports.Add(new DictionaryItem(PName.PadRight(5, ' ') + " - " + Desc, PName));
                            }
                            sp.Close();
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // The sort compares text, so COM10 comes before COM3.
            return Ports.OrderBy(o => o.Name).ToList();
        }
    }
}

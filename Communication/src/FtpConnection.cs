/*
 * Uploads a local folder tree into the /ISIS/ folder of an FTP host and reports progress after
 * each file. SendFiles first lists the existing remote /ISIS/ folders with GetAllDirectories. It
 * then uploads the files of each local subfolder through UploadFile, creating the remote folder
 * with CreateDirectory when it is missing, and after that uploads the root folder's own files. A
 * root file named FLASHUPG.HEX is converted and sent as FLASHUPG.BIN instead. Any FTP error is
 * rethrown and ends the run.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using Common;

namespace Communication
{
    namespace Ftp
    {
        /// <summary>
        /// Progress callback: step counts the files uploaded so far in the current SendFiles call,
        /// starting at 1, and message is the name of the file just sent.
        /// </summary>
        public delegate void ReportProgress(int step, string message);

        public class FtpConnection
        {
            private string hostname;
            private event ReportProgress progressEvent;

            public FtpConnection(string hostname)
            {
                this.hostname = hostname;
            }

            /// <summary>
            /// The custom accessors lock this instance, so concurrent subscribe and unsubscribe
            /// calls are serialized while the delegate is combined or removed.
            /// </summary>
            public event ReportProgress OnReportProgress
            {
                add
                {
                    lock (this)
                    {
                        progressEvent += value;
                    }
                }

                remove
                {
                    lock (this)
                    {
                        progressEvent -= value;
                    }
                }
            }

            /// <summary>
            /// Returns 0, or 60000 when a FLASHUPG.HEX was converted and sent. Throws if
            /// rootDirectory does not exist or any request fails, and files sent before the failure
            /// stay on the server.
            /// </summary>
            public int SendFiles(string rootDirectory)
            {
                int length = 0; //minima velicina fajla
                DirectoryInfo dirInfo = new DirectoryInfo(rootDirectory);
                DirectoryInfo[] subDirs = dirInfo.GetDirectories();
                FileInfo[] files = dirInfo.GetFiles();
                // Both loops share this counter. With two subfolders of three files each and two
                // root files, subscribers see steps 1 to 6 and then 7 and 8.
                int step = 1;

                // Remote names come back upper-cased and local names are upper-cased before
                // lookup, so folder matching ignores case.
                IList<string> serverDirectories = GetAllDirectories();

                //saljemo sve podfoldere, a u svakom se nalaze stranice ISIS servera
                foreach (DirectoryInfo subDir in subDirs)
                {
                    // Only files directly inside each subfolder are sent, and deeper folders are
                    // not walked. A subfolder with no files gets no remote folder.
                    foreach (var file in subDir.GetFiles()) //prolazimo kroz sve elemente pojedinacnog podfoldera
                    {
                        Uri filenameUri = new Uri("ftp://" + hostname + "/ISIS/" + subDir.Name + "/" + file.Name);

                        //ako na SD kartici ne postoji trazeni folder, bice kreiran
                        if (!serverDirectories.Contains(subDir.Name.ToUpper()))
                        {
                            // The name is added right after creation, so later files of the same
                            // subfolder do not send a second MakeDirectory request.
                            CreateDirectory(subDir.Name);
                            serverDirectories.Add(subDir.Name.ToUpper());
                        }

                        UploadFile(filenameUri, file);

                        if (progressEvent != null)
                        {
                            progressEvent(step++, file.Name);
                        }
                    }
                }

                foreach (FileInfo file in files)
                {
                    Uri filenameUri;
                    // This is a case-sensitive name match. The .HEX file itself is never uploaded,
                    // only its converted form.
                    if (file.Name == "FLASHUPG.HEX")
                    {          
                        //prvo konvertuj hex u bin i upload-uj na server
                        IntelHexConverter hexCon = new IntelHexConverter();
                        // The bin folder must exist first, because the converted output is then
                        // taken from bin/binary.bin beside the hex file.
                        Directory.CreateDirectory(Path.Combine(file.DirectoryName, "bin"));
                        hexCon.ConvertToBinFile(file);

                        //upload konvertovanog fajla na lan server
                        FileInfo binLoaderFile = new FileInfo(Path.Combine(file.DirectoryName, "FLASHUPG.BIN"));
                        // File.Move throws if the target exists, so any FLASHUPG.BIN already on
                        // disk is removed first. FileInfo.Delete does nothing when the file is
                        // absent.
                        binLoaderFile.Delete();
                        File.Move(Path.Combine(file.DirectoryName, "bin", "binary.bin"), binLoaderFile.FullName);
                        filenameUri = new Uri("ftp://" + hostname + "/ISIS/" + binLoaderFile.Name);
                        UploadFile(filenameUri, binLoaderFile);
                        length = 60000; //60s
                    }
                    else
                    {
                        filenameUri = new Uri("ftp://" + hostname + "/ISIS/" + file.Name); //svi ostali fajlovi ne trebaju da se konvertuju
                        UploadFile(filenameUri, file);
                    }

                    if (progressEvent != null) //koracaj progress bar
                    {
                        progressEvent(step++, file.Name);
                    }
                }

                return length;               
            }

            /// <summary>
            /// Sends one file in binary passive mode without keep-alive. The whole file is read
            /// into memory and written to the request stream. Any reply other than 226 ClosingData
            /// becomes an IOException. On any exception the response, if one was obtained, is
            /// closed and the exception is rethrown.
            /// </summary>
            private void UploadFile(Uri filenameUri, FileInfo file)
            {
                FtpWebResponse response = null;

                try
                {
                    //u scenariju u kojem LAN server nema dovoljno prostora, javice se greska
                    //u suprotnom, svi fajlovi ce biti uspesno prebaceni
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create(filenameUri);
                    req.Method = WebRequestMethods.Ftp.UploadFile;
                    req.Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD");
                    req.UseBinary = true;
                    req.KeepAlive = false;
                    req.UsePassive = true;

                    FileStream fileStream = file.OpenRead();
                    int length = (int) fileStream.Length;
                    byte[] contentArray = new byte[length];
                    
                    fileStream.Read(contentArray, 0, length);
                    fileStream.Close();

                    using (Stream reqStream = req.GetRequestStream())
                    {
                        reqStream.Write(contentArray, 0, length);
                    }

                    response = (FtpWebResponse)req.GetResponse();

                    if (response.StatusCode != FtpStatusCode.ClosingData)
                    {
                        throw new IOException();
                    }

                    response.Close();

                    // The FLASHUPG.BIN built by SendFiles is removed locally once the server
                    // confirms it. If the upload fails, the file stays on disk until the next
                    // conversion deletes it.
                    if (file.Name == "FLASHUPG.BIN") //nakon konvertovanja u bin file, stari se brise
                    {
                        file.Delete();
                    }
                }
                catch (Exception ex)
                {
                    if (response != null)
                    {
                        response.Close();
                    }

                    throw ex;
                }
            }

            /// <summary>
            /// Keeps only listing lines containing &lt;DIR&gt; and expects the name to follow that
            /// marker. A line ending in '&lt;DIR&gt;          Pages' splits at '&gt;' into a prefix
            /// and '          Pages', which becomes 'PAGES' after trimming and upper-casing.
            /// Reading stops at the first empty line or at end of stream.
            /// </summary>
            private IList<string> GetAllDirectories()
            {
                FtpWebResponse response = null;
                StreamReader reader = null;

                try
                {
                    /*slanje zahteva ka FTPS serveru da vrati sva imena direktorijuma na ISIS putanji
                    (server se kontaktira preko dogovorenog FTP porta - 21)
                    LIST komanda vraca detaljne informacije o svakom od direktorijuma (datum kreiranja, velicina...)*/
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + hostname + "/ISIS/"));
                    req.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                    req.Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD"); 
                    req.UseBinary = true;
                    req.KeepAlive = false;

                    response = (FtpWebResponse)req.GetResponse();
                    reader = new StreamReader(response.GetResponseStream());
                   
                    List<string> directories = new List<string>();

                    //filtriranje odgovora sa servera tako da sadrzi iskljucivo samo imena foldera
                    string line = reader.ReadLine();
                    while (!String.IsNullOrEmpty(line))
                    {
                        if (line.Contains("<DIR>")) //svaki folder sadrzi tag "DIR" u odgovoru sa servera
                        {
                            directories.Add(line.Split(new char[] { '>' })[1].Trim(new char[] { ' ' }).ToUpper());
                        }

                        line = reader.ReadLine();
                    }

                    reader.Close();

                    return directories;
                }
                catch (Exception ex)
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (response != null)
                    {
                        response.Close();
                    }

                    throw ex;
                }
            }

            /// <summary>
            /// Sends MKD for /ISIS/directoryName. The response stream carries no data and is closed
            /// only to release the connection.
            /// </summary>
            private void CreateDirectory(string directoryName)
            {
                FtpWebResponse response = null;
                Stream responseStream = null;

                try
                {
                    //kreiranje folder imena directoryName na LAN serveru
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + hostname + "/ISIS/" + directoryName));
                    req.Method = WebRequestMethods.Ftp.MakeDirectory;
                    req.Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD"); 
                    req.UseBinary = true;
                    req.KeepAlive = false;

                    response = (FtpWebResponse)req.GetResponse();
                    responseStream = response.GetResponseStream();
                    responseStream.Close();
                    response.Close();
                }
                catch (Exception ex)
                {
                    if (responseStream != null)
                    {
                        responseStream.Close();
                    }

                    if (response != null)
                    {
                        response.Close();
                    }

                    throw ex;
                }
            }
        }
    }
}

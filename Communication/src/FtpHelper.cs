using System;
using System.IO;
using System.Net;
using Ionic.Zip;

using SettingsLib;
using TranslateManager;

namespace Communication
{
    namespace Ftp
    {
        /// <summary>
        /// sadrzi metode za prenos i cuvanje fajlova putem protokola FTP
        /// </summary>
        public class FtpHelper
        {
            private string mHostAddress;

            public FtpHelper()
            {
            }

            public string HostAddress
            {
                set { mHostAddress = value; }
                get { return mHostAddress; }
            }

            /// <summary>
            /// metoda vrsi prenos fajla sa FTP servera, kompresuje ga i cuva na disk u obliku ZIP fajla
            /// </summary>
            /// <param name="filePath">putanja fajla koji se prenosi</param>
            /// <param name="outputFilePath">putaja na koju ce biti smesten zip arhiviran fajl</param>
            /// <returns>com status</returns>
            public string DownloadAndCompressFile(string filePath, string outputFilePath)
            {
                // The remote file is read as text and stored in the archive under the entry name
                // StatusFile.txt.
                try
                {
                    //preuzimanje fajla sa FTP servera
                    FtpWebRequest request =
                        (FtpWebRequest) WebRequest.Create(string.Format("ftp://{0}/{1}", mHostAddress, filePath));
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD"); 
                    FtpWebResponse response = (FtpWebResponse) request.GetResponse();
                    Stream responseStream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(responseStream);

                    ZipFile(reader, outputFilePath);

                    reader.Close();
                    response.Close();

                    // StatusDescription holds the server's final reply text and is inserted into
                    // the localized success message.
                    return string.Format(ResourceTranslateManager.Instance.GetString(
                        "StatusPackageDownloadSuccessfull", ConfigurationSettings.CurrentCulture), response.StatusDescription);
                }
                catch (Exception ex)
                {
                    // Errors are not rethrown. They become the localized failure message with the
                    // exception text, so callers learn the outcome only from the returned string.
                    return string.Format(ResourceTranslateManager.Instance.GetString("StatusDownloadUnsuccessfull",
                                                                                     ConfigurationSettings.CurrentCulture), ex.Message); 
                }
            }

            public string DecompressFileAndUpload(string filePath, string compressedFilePath)
            {
                try
                {
                    //formiranje URI putanje i upload fajla na server
                    Uri targetUri = new Uri(string.Format("ftp://" + mHostAddress + @"/{0}", filePath));
                    FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(targetUri);
                    reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                    reqFTP.UseBinary = true;
                    reqFTP.KeepAlive = true;
                    reqFTP.Credentials = new NetworkCredential("FTP_USERNAME", "FTP_PASSWORD"); 
                    Stream requestStream = reqFTP.GetRequestStream();

                    UnzipFile(requestStream, compressedFilePath);

                    requestStream.Close();
                    FtpWebResponse response = (FtpWebResponse) reqFTP.GetResponse();

                    if (response.StatusCode != FtpStatusCode.ClosingData)
                    {
                        throw new IOException();
                    }

                    response.Close();

                    return string.Format(
                        ResourceTranslateManager.Instance.GetString("StatusPackageUploadSuccessfull", ConfigurationSettings.CurrentCulture),
                        response.StatusDescription);
                }
                catch (Exception ex)
                {
                    return string.Format(ResourceTranslateManager.Instance.GetString("StatusUploadUnsuccessfull",
                                            ConfigurationSettings.CurrentCulture), ex.Message); 
                }
            }

            /// <summary>
            /// Password is set before AddEntry because DotNetZip applies it to entries added
            /// afterwards. The archive comment records the local machine's host name.
            /// </summary>
            private void ZipFile(StreamReader reader, string outputFilePath)
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.Password = "ZIP_PASSWORD";
                    var entry = zip.AddEntry("StatusFile.txt", reader.ReadToEnd());
                    entry.Comment = "Status fajl sadrzi informacije o stanju sistema";
                    zip.Comment = string.Format("zip file which was created at {0}", System.Net.Dns.GetHostName());
                    zip.Save(outputFilePath);
                }
            }

            /// <summary>
            /// Password is set before extraction so encrypted entries can be read. The caller keeps
            /// ownership of requestStream and closes it afterwards.
            /// </summary>
            private void UnzipFile(Stream requestStream, string compressedFilePath)
            {
                try
                {
                    using (ZipFile zip = Ionic.Zip.ZipFile.Read(compressedFilePath))
                    {
                        zip.Password = "ZIP_PASSWORD";
                        foreach (ZipEntry entry in zip)
                        {
                            entry.Extract(requestStream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}

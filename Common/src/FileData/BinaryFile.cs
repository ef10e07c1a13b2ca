/*
 * Writes and reads a version header on a binary stream. The header is a "Ver " plus
 * application-version string followed by the current time as a Windows file time.
 * GetApplicationVersion must start at the same stream position and reads the two fields in the
 * order SetApplicationVersion wrote them.
 */
using System;
using System.IO;


namespace Common.FileData
{
    public class BinaryFile : FileDataBase
    {
        public string appVersion;
        Version fileVersion;
        DateTime creationDate;


        public BinaryFile()
        {
        }

        public void SetApplicationVersion(BinaryWriter binWriter)
        {
            appVersion = @"Ver " + SettingsLib.ConfigurationSettings.AppVersion;
            binWriter.Write(appVersion);
            binWriter.Write(DateTime.Now.ToFileTime());
        }

        public void GetApplicationVersion(BinaryReader binReader)
        {
            appVersion = binReader.ReadString();

            // Takes the text after the last space, e.g. "Ver 1.96" gives "1.96".
            if (!string.IsNullOrEmpty(appVersion) && appVersion.LastIndexOf(@" ") != -1)
            {
                appVersion = appVersion.Substring(appVersion.LastIndexOf(@" ") + 1);
                // Text that is not a valid version throws here. If there is no space, FileVersion
                // keeps its previous value.
                FileVersion = new Version(appVersion);
            }
            // The Int64 read here is the file time written after the string, so this read must
            // follow ReadString.
            CreationDate = DateTime.FromFileTime(binReader.ReadInt64());
        }

        /// <summary>
        /// Версия файла
        /// </summary>
        public Version FileVersion
        {
            get { return fileVersion; }
            set { fileVersion = value; }
        }
        /// <summary>
        /// Дата создания файла
        /// </summary>
        public DateTime CreationDate
        {
            get { return creationDate; }
            set { creationDate = value; }
        }

    }
}

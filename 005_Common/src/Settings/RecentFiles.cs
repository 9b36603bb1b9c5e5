using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace Common.Settings
{
    /// <summary>
    /// Keeps the recent-file list in memory with the oldest entry first and the newest last. The
    /// XML stores it the other way round: File0 is the newest entry. With [a, b, c] in memory,
    /// File0 = c, File1 = b and File2 = a.
    /// </summary>
    public partial class RecentFiles
    {
        #region Attributs
        /// <summary>
        ///     Chemin complet du fichier de paramètres
        /// </summary>
        private string settingFilePathname;
        /// <summary>
        ///     Document XML contenant les paramètres de la machine
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Liste des derniers fichiers ouverts
        /// </summary>
        private List<string> arrayFiles;
        #endregion

        #region Constructeur
        /// <summary>
        ///     Constructeur
        /// </summary>
        /// <param name="filePathname">Chemin complet du fichier de paramètres</param>
        public RecentFiles(string filePathname)
        {
            // If the first load fails for any reason, the bundled template is copied to the
            // settings path and loaded again. If that also fails, the exception carries the
            // message from the first failure.
            xmlDoc = new XmlDocument();
            // Capacity matches the 36-entry limit enforced in InsertRecentFile.
            arrayFiles = new List<string>(36);
            settingFilePathname = filePathname;
            try
            {
                xmlDoc.Load(settingFilePathname);
            }
            catch (Exception ex)
            {
                //Copier le fichier des paramètres venant du constructeur
                // The settings folder (under the user's application data) is made by nothing
                // else, so it is created here before the first copy.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePathname)));
                File.Copy(Environment.CurrentDirectory + @"/ressources/" + "Openrecentfile.xml", filePathname, true);
                //Essayer de charger le fichier de paramètres
                try
                {
                    xmlDoc.Load(settingFilePathname);
                }
                catch (Exception)
                {
                    xmlDoc = null;
                    throw new Exception("Impossible de trouver le fichier de paramètres : " + ex.Message);
                }
            }
        }
        #endregion

        #region Propriétés
        /// <summary>
        /// Returns the live list, not a copy. It is only filled after a method has called
        /// ReadRecentFilesList.
        /// </summary>
        public List<string> RecentFilesList
        {
            get { return arrayFiles; }
        }
        #endregion

        #region Méthodes

        /// <summary>
        /// Méthode permettant de remonter le dernier fichier dans l'ordre chronologique
        /// </summary>
        /// <param name="pathname">Chemin du fichier</param>
        public void InsertRecentFile(string pathname)
        {
            if (xmlDoc == null)
                return;
            try
            {
                // Reloads from the XML first, so the in-memory list always matches the file before
                // it is changed.
                ReadRecentFilesList();
                StringBuilder file = new StringBuilder();
                int j;
                for (j = 0; j < arrayFiles.Count; j++)
                {
                    // The match is exact and case-sensitive. Only the argument is trimmed, not the
                    // stored entries.
                    if (pathname.Trim().Equals(arrayFiles[j]))
                        break;
                }
                // An existing entry is moved rather than duplicated. A new entry on a full list
                // drops index 0, the oldest one, so the count never exceeds 36.
                if (j < arrayFiles.Count)
                    arrayFiles.RemoveAt(j);
                else if (arrayFiles.Count >= 36)
                    arrayFiles.RemoveAt(0);
                arrayFiles.Add(pathname);

                // The template must already hold a "number" node and File0 to File35 nodes. A
                // missing node gives a null reference, which is reported as the generic error
                // below.
                xmlDoc["RecentFiles"]["number"].InnerText = arrayFiles.Count.ToString();
                // Writes in reverse so that File0 receives the last element, the newest one.
                for (int i = arrayFiles.Count - 1; i >= 0; i--)
                {
                    file.Remove(0, file.Length);
                    file.Append("File");
                    file.Append(i.ToString());
                    xmlDoc["RecentFiles"][file.ToString()].InnerText = arrayFiles[arrayFiles.Count - i - 1];
                }
                xmlDoc.Save(settingFilePathname);
            }
            catch
            {
                throw new Exception("Erreur lors des fichiers récents.");
            }
        }

        /// <summary>
        ///     Méthode permettant de vider les noeuds de nom "file"
        /// </summary>
        public void CleanRecentFileList()
        {
            StringBuilder file;
            try
            {
                ReadRecentFilesList();
                // Only entries up to the old count are blanked. Nodes beyond it are left
                // untouched.
                xmlDoc["RecentFiles"]["number"].InnerText = "0";
                file = new StringBuilder();
                for (int j = arrayFiles.Count - 1; j >= 0; j--)
                {
                    file.Remove(0, file.Length);
                    file.Append("File");
                    file.Append(j.ToString());
                    xmlDoc["RecentFiles"][file.ToString()].InnerText = "";
                }
                xmlDoc.Save(settingFilePathname);
            }
            catch (Exception)
            {
                throw new Exception("Erreur lors du vidage des fichiers récents.");
            }
        }

        /// <summary>
        /// Méthode permettant de supprimer un fichier dans la liste des fichiers récemment ouverts
        /// </summary>
        /// <param name="pathname">Chemin du fichier à supprimer</param>
        public void DeleteRecentFile(string pathname)
        {
            if (xmlDoc == null)
                return;
            try
            {
                ReadRecentFilesList();
                StringBuilder file = new StringBuilder();
                int j;
                for (j = 0; j < arrayFiles.Count; j++)
                {
                    if (pathname.Trim().Equals(arrayFiles[j]))
                        break;
                }
                if (j < arrayFiles.Count)
                    arrayFiles.RemoveAt(j);
                // Any File node above the new count is ignored on the next read, because reading
                // stops at "number".
                xmlDoc["RecentFiles"]["number"].InnerText = arrayFiles.Count.ToString();
                for (int i = arrayFiles.Count - 1; i >= 0; i--)
                {
                    file.Remove(0, file.Length);
                    file.Append("File");
                    file.Append(i.ToString());
                    xmlDoc["RecentFiles"][file.ToString()].InnerText = arrayFiles[arrayFiles.Count - i - 1];
                }
                xmlDoc.Save(settingFilePathname);
            }
            catch
            {
                throw new Exception("Erreur lors du vidage des fichiers récents.");
            }
        }

        /// <summary>
        /// Méthode permettant de lire les derniers fichiers ouverts
        /// </summary>
        public void ReadRecentFilesList()
        {
            if (xmlDoc == null)
                return;
            try
            {
                arrayFiles.Clear();
                // A non-numeric "number" fails here. Zero or a negative value gives an empty list.
                int number = Convert.ToInt32(xmlDoc["RecentFiles"]["number"].InnerText.Trim());
                StringBuilder file = new StringBuilder();
                // Reads from File{number-1} down to File0, so the newest entry ends up last.
                for (int j = number - 1; j >= 0; j--)
                {
                    file.Remove(0, file.Length);
                    file.Append("File");
                    file.Append(j.ToString());
                    arrayFiles.Add(xmlDoc["RecentFiles"][file.ToString()].InnerText);
                }
            }
            catch
            {
                throw new Exception("Erreur lors de l'initialisation des fichiers récents.");
            }
        }
        #endregion
    }
}

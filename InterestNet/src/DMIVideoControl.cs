/*
 * Refreshes the menu's video list from a zipped text file on the update site, and checks links
 * with HEAD requests. GetDMIVideos reads the site row from DMI.SAC and downloads the zip into a
 * temp folder. It then requires DMIVideos.txt to exist after DMIVideoListing.GetListing, parses
 * its lines into a dictionary and merges that into the CommonSettings table: IDs missing from the
 * download are deleted, new IDs are added and changed URLs are updated. Only a save request with
 * actual changes writes to CentralRW.dat. UseProxy applies to both the download and the link
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using DataVdb;

namespace InterestNet
{
    /// <summary>
    /// The tutorial video links of the menu. GetDMIVideos downloads DMIVideos.zip from the update
    /// site (Site_Uri and Site_DownLoad_Dir of the LVIN row of DMI.SAC), reads its DMIVideos.txt
    /// (one "VideoID,URL" line per video) into CommonSettings.DMIVideos and, when asked, saves the
    /// list into CentralRW.dat, where the next start reads it. TestForVideo and TestForChannel
    /// ask the link's server whether the page is still there.
    /// </summary>
    public class DMIVideoControl
    {
        /// <summary>
        /// Schema used to create the table in CentralRW.dat when it is needed; VideoID is the key,
        /// matching the dictionary key of the merge.
        /// </summary>
        private const string CreateVideosTable = "CREATE TABLE [DMIVideos]\r\n" +
                                                 "(\r\n" +
                                                 "[VideoID] VARCHAR (50) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n" +
                                                 "[URL] VARCHAR (250) CODE PAGE 1252 NOT NULL ENCRYPTED\r\n" +
                                                 ");\r\n\r\n\r\n" +
                                                 "ALTER TABLE [DMIVideos]\r\n" +
                                                 "ADD\r\n" +
                                                 "CONSTRAINT [Primary Key] PRIMARY KEY ([VideoID]);";

        /// <summary>
        /// App singleton that supplies the CommonData folder and the in-memory CommonSettings
        /// dataset.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;

        public DMIVideoControl()
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            ErrorMessage = "";
        }

        /// <summary>False sends the requests directly, without the system proxy.</summary>
        public bool UseProxy { get; set; }

        /// <summary>Why the last GetDMIVideos failed.</summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Replaces CommonSettings.DMIVideos with the site's list; saveList also writes it to
        /// CentralRW.dat. Returns false, with ErrorMessage set, when the list cannot be had or
        /// saved.
        /// </summary>
        public bool GetDMIVideos(bool saveList)
        {
            ErrorMessage = "";
            // The same folder is reused on every call, so files from an earlier run can still be
            // there.
            string tempDir = Path.Combine(Path.GetTempPath(), "DMIVideos");
            try
            {
                DataSet dsSAC = new DataSet();
                int rc = vdbDataLayer.LoadVDBtoDS(dsSAC, _ind.CommonData + "\\DMI.SAC");
                // A load error and a missing table both stop here; the return code goes into the
                // message.
                if (rc != 0 || !dsSAC.Tables.Contains("Security_Access_Codes"))
                {
                    ErrorMessage = "The site settings could not be read (" + rc + ").";
                    return false;
                }
                // If several rows match LVIN, only the first is used.
                DataRow[] site = dsSAC.Tables["Security_Access_Codes"].Select("Site_CD = 'LVIN'");
                if (site.Length == 0)
                {
                    ErrorMessage = "The site settings have no download site.";
                    return false;
                }

                Directory.CreateDirectory(tempDir);
                string zipFile = Path.Combine(tempDir, "DMIVideos.zip");
                string listFile = Path.Combine(tempDir, "DMIVideos.txt");
                // Removing the old list makes the File.Exists check after GetListing prove that
                // this download produced it.
                if (File.Exists(listFile))
                {
                    File.Delete(listFile);
                }
                using (WebClient client = new WebClient())
                {
                    if (!UseProxy)
                    {
                        client.Proxy = null;
                    }
                    // Both site values are trimmed before they are joined with slashes.
                    client.DownloadFile(site[0]["Site_Uri"].ToString().Trim() + "/" + site[0]["Site_DownLoad_Dir"].ToString().Trim() + "/DMIVideos.zip", zipFile);
                }
                using (DMIVideoListing listing = new DMIVideoListing())
                {
                    if (listing.GetListing(tempDir, "DMIVideos.zip") != 0 || !File.Exists(listFile))
                    {
                        ErrorMessage = "The video list could not be read from DMIVideos.zip.";
                        return false;
                    }
                }

                Dictionary<string, string> videos = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(listFile))
                {
                    // Only the first comma splits, so a URL may itself contain commas: "A1, x,y"
                    // gives key "A1" and URL "x,y". Lines with no comma or an empty ID are
                    // skipped, and a repeated ID keeps its last URL.
                    int comma = line.IndexOf(',');
                    if (comma <= 0)
                    {
                        continue;
                    }
                    videos[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).Trim();
                }
                // An empty list fails before the table is touched, so the current links stay.
                if (videos.Count == 0)
                {
                    ErrorMessage = "The video list is empty.";
                    return false;
                }

                TypedDataSets.CommonSettings.DMIVideosDataTable table = _ind.CommonSettings.DMIVideos;
                // ToList takes a snapshot because Delete changes the table while it is being
                // enumerated; rows that are already deleted are skipped because their VideoID can
                // no longer be read.
                foreach (TypedDataSets.CommonSettings.DMIVideosRow row in table.Where(r => r.RowState != DataRowState.Deleted).ToList())
                {
                    if (!videos.ContainsKey(row.VideoID))
                    {
                        row.Delete();
                    }
                }
                foreach (KeyValuePair<string, string> video in videos)
                {
                    TypedDataSets.CommonSettings.DMIVideosRow row = table.FindByVideoID(video.Key);
                    if (row == null)
                    {
                        table.AddDMIVideosRow(video.Key, video.Value);
                    }
                    else if (row.URL != video.Value)
                    {
                        row.URL = video.Value;
                    }
                }

                // GetChanges returns null when the merge changed nothing, so nothing is written.
                if (saveList && table.GetChanges() != null)
                {
                    string centralFile = _ind.CommonData + "\\CentralRW.dat";
                    // Only the codes 0 and 1 go on to the update; any other code is reported by
                    // the check below.
                    rc = vdbDataLayer.AddTableToDB(centralFile, "DMIVideos", CreateVideosTable, false);
                    if (rc == 0 || rc == 1)
                    {
                        using (UpdateIndexedTable uit = new UpdateIndexedTable(centralFile, _ind.CommonSettings, "DMIVideos"))
                        {
                            // The update's code replaces the add result, so only a 0 here counts
                            // as saved.
                            rc = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                        }
                    }
                    if (rc != 0)
                    {
                        ErrorMessage = "The video list could not be saved (" + rc + ").";
                        return false;
                    }
                }
                // The merge is committed in memory whether or not it was saved.
                table.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>True when the video page answers; otherwise exc holds why not.</summary>
        public bool TestForVideo(string url, out string exc)
        {
            return TestLink(url, out exc);
        }

        /// <summary>True when the channel page answers; otherwise exc holds why not.</summary>
        public bool TestForChannel(string url, out string exc)
        {
            // This is the same HEAD check as TestForVideo.
            return TestLink(url, out exc);
        }

        private bool TestLink(string url, out string exc)
        {
            exc = "";
            try
            {
                // HEAD fetches only the headers; the request gives up after 15 seconds.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = 15000;
                if (!UseProxy)
                {
                    request.Proxy = null;
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Error statuses make GetResponse throw, so in practice they reach the catch
                    // with their message.
                    return (int)response.StatusCode < 400;
                }
            }
            catch (Exception ex)
            {
                exc = ex.Message;
                return false;
            }
        }
    }
}

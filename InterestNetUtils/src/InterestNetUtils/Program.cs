/*
 * Turns off an update reminder stored in a startup data file under the common application data
 * folder. When the file exists, the StartupData table is loaded through UpdateIndexedTable, and
 * the row with ItemType 6 and ItemDesc UpdateReminder gets ItemData "0". Update then writes it
 * back, with key01 as the password. Results go to the console, which waits for Enter.
 */
using DataVdb;
using System;
using System.Data;
using System.IO;

namespace InterestNetUtils
{
    class Program
    {
        static void Main(string[] args)
        {

            string strDataFilePath = @Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet\IntNetStartup.dat";
            if (File.Exists(strDataFilePath))
            {
                int rv = 0;
                string errMsg = "";
                DataSet ds = new DataSet();
                // Disposing updPcTbl also disposes ds, so ds is used only inside this block.
                using (DataVdb.UpdateIndexedTable updPcTbl = new DataVdb.UpdateIndexedTable(strDataFilePath, ds, "StartupData"))
                {
                    rv = updPcTbl.LoadVDBtoDS(ds, strDataFilePath, new string[1] { "StartupData" });
                    if (rv != 0)
                    {
                        errMsg = "Cannot read database";
                    }
                    else
                    {
                        // switch off the update reminder
                        DataRow drUpdateReminder = ds.Tables["StartupData"].Select("ItemType=6 and ItemDesc='UpdateReminder'")[0];
                        drUpdateReminder["ItemData"] = "0";

                        // update database file
                        rv = updPcTbl.Update(updPcTbl.key01, updPcTbl.key01);
                        if (rv != 0) { errMsg = "Cannot update database"; }
                    }
                }

                // rv is nonzero when either the load or the update failed, and errMsg says which.
                if (rv != 0)
                {
                    Console.WriteLine("Data error number: " + rv.ToString() + " and error message: " + errMsg + ".   Please call support for assistance.");
                    Console.ReadLine();
                    return;
                }
                Console.WriteLine("AutoUpdate has been successfully turned off.");
                Console.ReadLine();
                return;
            }
            Console.WriteLine("InterestNet startup file does not exist.   InterestNet must have run as least once.");
            Console.ReadLine();

        }
    }
}

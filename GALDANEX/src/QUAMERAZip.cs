/*
 * Builds a ZipForge archiver that stores files without compression, flat (no paths, no recursion,
 * no directory creation), overwrites existing and read-only files and protects the archive with
 * the given password. Setup failures are caught: an error box is shown and null is returned, so
 * callers must check the result for null before using it.
 */
using ComponentAce.Compression.ZipForge;
using System;

namespace GALDANEX
{
    public static class QUAMERAZip
    {
        public static ZipForge CreateNewZipObjectGALDANEX(string PW)
        {
            ZipForge dimZipGeneral = null;
            string theZipPassword = PW;
            try
            {
                dimZipGeneral = new ZipForge();
                //Set the zip file object's properties.
                dimZipGeneral.CompressionLevel = ComponentAce.Compression.Archiver.CompressionLevel.None;
                dimZipGeneral.CompressionMode = 0;
                dimZipGeneral.Options.CreateDirs = false;
                dimZipGeneral.Options.Overwrite = ComponentAce.Compression.Archiver.OverwriteMode.Always;
                dimZipGeneral.Options.Recurse = false;
                dimZipGeneral.Options.ReplaceReadOnly = true;
                dimZipGeneral.Options.SetAttributes = false;
                dimZipGeneral.Options.StorePath = ComponentAce.Compression.Archiver.StorePathMode.NoPath;
                dimZipGeneral.SpanningMode = ComponentAce.Compression.Archiver.SpanningMode.None;
                // A null PW makes ToString throw here, so a missing password ends in the error box
                // and a null result.
                dimZipGeneral.Password = theZipPassword.ToString();
                return dimZipGeneral;
            }
            catch (Exception eDim)
            {
                System.Windows.Forms.MessageBox.Show(
                    "The system failed to create a necessary zip object.  Please contact support for assistance providing the contents of this message:  " +
                    "\n\n" + eDim.Message.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                dimZipGeneral = null;
                return dimZipGeneral;
            }
        }
    }
}

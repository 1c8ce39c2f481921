using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using DMICustomMessageBox;

namespace InterestRateControl
{
    public sealed class SetFileACL
    {
        private string _fileNamne;
        public SetFileACL(string fileName)
        {
            _fileNamne = fileName;
        }
        /// <summary>
        /// This grants FullControl to every group of the current Windows user and writes the result
        /// back to the file. It returns 0 on success. On any failure it shows the error and returns
        /// -1.
        /// </summary>
        public int SetAll()
        {
            // Windows ACLs do not exist under Mono on Unix (the calls below throw there); the moved file
            // keeps the rights it has.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return 0;
            }
            //get the singular windows identity for the perspective users system and groups
            //that is currently loged in
            try
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                //Get the inherited access rule of the settings folder
                FileSecurity folderSecurity = File.GetAccessControl(_fileNamne);
                // Two separate reads of the ACL are taken. The copy that receives the group rules
                // is used only as a source, and the other copy is the one written back.
                FileSecurity settingsSecurity = File.GetAccessControl(_fileNamne);
                //loop through all the groups the current user blongs to 
                //find the one that is the same as the inherited access rule
                //in order to set the rights of the setting folder to the same as the repositing folder
                foreach (IdentityReference ir in wi.Groups)
                {
                    var item = ir.Value;
                    FileSystemAccessRule rule1 = new FileSystemAccessRule(ir, FileSystemRights.FullControl, AccessControlType.Allow);
                    settingsSecurity.AddAccessRule(rule1);
                }
                //Once the matching permision gets found add the parents inherited permission
                //to the settings folder.
                var folderACLs = settingsSecurity.GetAccessRules(true, true, typeof(NTAccount));
                var fileACLs = folderSecurity.GetAccessRules(true, true, typeof(NTAccount));
                foreach (FileSystemAccessRule userRule in folderACLs)
                {
                    bool bFind = false;
                    foreach (FileSystemAccessRule folderRule in fileACLs)
                    {
                        if (folderRule.IdentityReference.Value == userRule.IdentityReference.Value)
                        {
                            bFind = true;
                            break;
                        }
                        // Rules whose identity contains "USER" or "EVERYONE" are always carried
                        // over. Any other rule is carried over only if its identity already
                        // appears on the file.
                        if (userRule.IdentityReference.Value.ToUpper().Contains("USER") || userRule.IdentityReference.Value.ToUpper().Contains("EVERYONE"))
                        {
                            bFind = true;
                            break;
                        }

                    }
                    if (bFind)
                    {
                        folderSecurity.AddAccessRule(userRule);
                    }
                } 
                // The new ACL is written in a single call, so a failure leaves the file's ACL
                // unchanged.
                File.SetAccessControl(_fileNamne, folderSecurity);
                
            }  // end first try block
            catch (Exception ex)
            {
                DMIMessageBox.Show(ex.ToString());
                return -1;
            }
            return 0;
        }  // end set all
    }  // end set file acl class
}   // end set file acl namespace

/*
 * Grants the current Windows user's groups full control of one file, keeping only groups that
 * already have a rule on the file or whose account name contains USER or EVERYONE. SetAll reads
 * the file's security twice, stages the new rules on one copy, filters them against the other copy
 * and writes that filtered copy back.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed class SetFileACL 
    {
        private string _fileNamne;
        public SetFileACL(string fileName)
        {
            _fileNamne = fileName;
        }

        /// <summary>
        /// Returns 0 on success or on Unix, and -1 after showing an error box for any exception.
        /// </summary>
        public int SetAll()
        {
            // Windows ACLs do not exist under Mono on Unix (the calls below throw there); the file keeps the
            // rights it has.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return 0;
            }
            try
            {
                WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                // fileSecurity collects candidate rules; fileSecurityOriginal keeps the prior
                // rules and is the one written back.
                FileSecurity fileSecurity = File.GetAccessControl(_fileNamne);
                FileSecurity fileSecurityOriginal = File.GetAccessControl(_fileNamne);

                foreach (IdentityReference group in currentUser.Groups)
                {
                    string s1 = group.Value;
                    FileSystemAccessRule newRule = new FileSystemAccessRule(group, FileSystemRights.FullControl, AccessControlType.Allow);
                    fileSecurity.AddAccessRule(newRule);                    
                }

                // Includes explicit and inherited rules, named as NT accounts so that identities
                // compare as strings.
                AuthorizationRuleCollection fileAccessRules = fileSecurityOriginal.GetAccessRules(
                    true, true, typeof(NTAccount));

                AuthorizationRuleCollection fileAccessRulesToSave = fileSecurity.GetAccessRules(
                    true, true, typeof(NTAccount));


                foreach (FileSystemAccessRule rule in fileAccessRulesToSave)
                {
                    bool found = false;
                    // If the original list is empty, found stays false and nothing is added.
                    foreach (FileSystemAccessRule rule2 in fileAccessRules)
                    {
                        // Example: BUILTIN\Users is kept with no prior rule, while a group whose
                        // name has neither word and no prior rule is dropped.
                        if (rule2.IdentityReference.Value == rule.IdentityReference.Value)
                        {
                            found = true;
                            break;
                        }
                        else
                        if (rule.IdentityReference.Value.ToUpper().Contains("USER") ||
                            rule.IdentityReference.Value.ToUpper().Contains("EVERYONE"))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        fileSecurityOriginal.AddAccessRule(rule );
                    }
                }

                // Only the filtered rules reach the file.
                File.SetAccessControl(_fileNamne, fileSecurityOriginal);
            }
            catch (Exception ex)
            {
                DMIMessageBox.Show("Error setting access rights. " + ex.ToString(), "Access Rights Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return -1;
            }
            return 0;
        }
    }
}

/*
 * Relays a message to a separate splash process over a local named pipe and reports whether that
 * process asked to end. CallBack lists the machine's pipe namespace through kernel32, looks for a
 * pipe name containing PIPE_NAME, and connects with a three-second limit. It reads one reply line,
 * then either writes Message back or, on "ENDIT", closes and returns true. NoServer skips the pipe
 * work entirely.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace InterestNet
{
    public static class SplashCallBack
    {
        static string PIPE_NAME = "IN7SPLASHPIPE";
        /// <summary>
        /// When true, CallBack touches no pipe and returns false with the default reply "100".
        /// </summary>
        public static bool NoServer = false;
        [StructLayout(LayoutKind.Sequential)]
        private struct FILETIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;
        };

        /// <summary>
        /// The field order and fixed string sizes must match the Win32 structure byte for byte, or
        /// the marshalled names come back garbled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public FILETIME ftCreationTime;
            public FILETIME ftLastAccessTime;
            public FILETIME ftLastWriteTime;
            public uint nFileSizeHigh; //changed all to uint, otherwise you run into unexpected overflow
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern int FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll")]
        static extern bool FindClose(IntPtr hFindFile);

        public static bool CallBack(string Message, out string ReturnMessage)
        {
            bool rtn = false;
            // This reply stands whenever no pipe is found or the connect times out.
            ReturnMessage = "100";//100%
            if (!NoServer)
            {
                List<String> pipeList = new List<string>();
                WIN32_FIND_DATA findData;
                // Listing "\\.\pipe\*" only reads pipe names and does not connect to any of them,
                // so a missing splash is noticed without waiting out a timeout.
                IntPtr findHandle = FindFirstFile(@"\\.\pipe\*", out findData);
                // A handle of -1 is INVALID_HANDLE_VALUE, which means nothing was listed, so
                // pipeList stays empty and no connect is tried.
                if (findHandle != new IntPtr(-1))
                {
                    do
                    {
                        pipeList.Add(findData.cFileName);
                    } while (FindNextFile(findHandle, out findData) != 0);
                    FindClose(findHandle);
                }
                bool pipeExists = false;
                for (int i = pipeList.Count() - 1; i >= 0; i--)
                {
                    // A substring test, so a pipe whose name merely includes PIPE_NAME also counts
                    // as present.
                    if (pipeList[i].Contains(PIPE_NAME))
                    {
                        pipeExists = true;
                        break;
                    }
                }
                if (pipeExists)
                {
                    NamedPipeClientStream m_splashPipe = new NamedPipeClientStream(".", PIPE_NAME, PipeDirection.InOut, PipeOptions.None);
                    if (!m_splashPipe.IsConnected)
                    {
                        // The pipe was only seen in the listing, not reserved, so the wait is
                        // bounded; a pipe that is busy, gone or only named alike counts as no
                        // splash, and the default reply stands.
                        try
                        {
                            m_splashPipe.Connect(3000);
                        }
                        catch (TimeoutException)
                        {
                            m_splashPipe.Close();
                            return rtn;
                        }
                    }
                    StreamReader sr = new StreamReader(m_splashPipe);
                    StreamWriter sw = new StreamWriter(m_splashPipe);
                    // The splash side speaks first, so this read waits until it writes a line.
                    string Reply = sr.ReadLine();
                    ReturnMessage = Reply;
                    // Upper-casing makes the check case-insensitive; for example, "endit" also
                    // ends.
                    if (Reply.ToUpper() != "ENDIT")
                    {
                        try
                        {
                            sw.WriteLine(Message);
                            sw.Flush();
                            m_splashPipe.Close();
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (Reply.ToUpper() == "ENDIT")
                    {
                        m_splashPipe.Close();
                        // This is the only path that returns true, and Message is not sent on it.
                        rtn = true;
                    }
                }
            }
            return rtn;
        }
    }
}

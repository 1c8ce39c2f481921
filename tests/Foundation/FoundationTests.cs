/*
 * Checks two helpers. The file lock stays exclusive until it is released and can then be taken
 * again. Fcdu codes bytes and decodes them back to the input, and it returns error codes for an
 * unknown mode or a missing input file.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    public class FoundationTests
    {
        [Fact]
        public void FileLockIsExclusiveUntilReleased()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            var locker = new dmiFileLock.filelock(300, 50);
            dmiFileLock.flock held = locker.getlock(file);
            // While the first lock is held, a separate filelock object gets DmiFileLockException
            // for the same path.
            Assert.Throws<dmiFileLock.DmiFileLockException>(() => new dmiFileLock.filelock(300, 50).getlock(file));
            locker.releaselock(held);
            // After release, the same locker can lock the path again.
            dmiFileLock.flock again = locker.getlock(file);
            locker.releaselock(again);
        }

        [Fact]
        public void FcduCodesAndDecodesBackToTheSameBytes()
        {
            byte[] plain = Encoding.ASCII.GetBytes("Password=abc123;Data Source=x.dat");
            // One-byte arrays go in by ref; decoded ending up equal to plain shows the method
            // replaces them with arrays of the result's length.
            byte[] coded = new byte[1], decoded = new byte[1];
            // Mode 'c' codes and 'd' decodes; 0 is the success result.
            Assert.Equal(0, new FCDU.Fcdu().FCDU_ProcessData(plain, ref coded, 'c'));
            Assert.NotEqual(plain, coded);
            Assert.Equal(0, new FCDU.Fcdu().FCDU_ProcessData(coded, ref decoded, 'd'));
            Assert.Equal(plain, decoded);
        }

        [Fact]
        public void FcduRefusesAnUnknownModeAndAMissingFile()
        {
            byte[] outData = new byte[1];
            // An unknown mode, here 'x', returns 4.
            Assert.Equal(4, new FCDU.Fcdu().FCDU_ProcessData(new byte[] { 1 }, ref outData, 'x'));
            // The file overload returns 11 when the input file does not exist.
            Assert.Equal(11, new FCDU.Fcdu().FCDU_ProcessData("/nonexistent/in.dat", "/tmp/out.dat", 'c'));
        }
    }
}

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace MakeUpdateInf
{
    /// <summary>
    /// Writes the passwords file (updateInf.dll) in the form SerialLoaderRO.Unload reads: a SerialControl whose
    /// ByteArray holds each password as UTF-8 coded by FCDU. The passwords are this build's own; a file made
    /// with one is opened with it. The previous passwords are the same, since no file has older ones.
    /// </summary>
    static class Program
    {
        static byte[] Code(string password)
        {
            byte[] coded = new byte[1];
            new FCDU.Fcdu().FCDU_ProcessData(Encoding.UTF8.GetBytes(password), ref coded, 'c');
            return coded;
        }

        static void Main(string[] args)
        {
            var values = new processINF.ByteArray
            {
                OldDMI = Code("InterestNet-Client"),
                Bytes = Code("InterestNet-Help"), OldBytes = Code("InterestNet-Help"),
                IRBytes = Code("InterestNet-System"), OldIRBytes = Code("InterestNet-System"),
                BCBytes = Code("InterestNet-Client"), OldBCBytes = Code("InterestNet-Client"),
            };
            using (Stream file = File.Create(args[0]))
                new BinaryFormatter().Serialize(file, new processINF.SerialControl { DataValues = values });
        }
    }
}

/*
 * Helpers for redaction: NewTin swaps tax IDs for dummies shaped by TestTaxID's result, Redact and
 * RedactI replace a string with random letters or zeros of equal length, and Between tests an
 * inclusive range.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions ;

namespace LanteVio
{
   internal static class DataUtil
   {
       /// <summary>
       /// Maps each of the first tinCount IDs to a dummy that keeps its SSN, EIN or other shape.
       /// The seed grows by one each pass and wraps after 9999, so up to 10000 IDs get distinct
       /// four-digit dummies: for three IDs, the seeds are 1110, 1111 and 1112.
       /// </summary>
       public static Hashtable NewTin(string[] TaxID, int tinCount)
       {
            int seed = 1110;
            Hashtable hash2 = new Hashtable();
          
           for (int i = 0; i < tinCount; i++)
           {
                // The first ID keeps 1110; after 9999 the seed wraps to 0, which D4 prints as
                // 0000.
                if (i > 0) seed = (seed + 1) % 10000;
               

               // TaxID must hold at least tinCount entries, and a repeated ID makes Hashtable.Add
               // throw.
               int x = TestTaxID(TaxID[i]);
               if (x == 1) {
                     hash2.Add(TaxID[i], "11-111" + seed.ToString("D4"));
               }
               else if (x==2){
                   hash2.Add(TaxID[i], "111-11-" + seed.ToString("D4"));
             
               }
               else{
                   hash2.Add(TaxID[i], "11111" + seed.ToString("D4"));
               }
           }
           return hash2;
        }

       /// <summary>
       /// Returns 2 for ddd-dd-dddd, optionally ending in V or W, checked first; 1 when dd-ddddddd
       /// appears anywhere, since that pattern is unanchored; 3 otherwise. For example "12-3456789"
       /// gives 1, so NewTin writes 11-1111110.
       /// </summary>
       public static int TestTaxID(string taxID){
           string ssn = @"^\d{3}-\d{2}-\d{4}$";
           string ssn2 = @"^\d{3}-\d{2}-\d{4}V$";
           string ssn3 = @"^\d{3}-\d{2}-\d{4}W$";
           string ein = @"\d{2}-\d{7}";
           Match m = Regex.Match(taxID, ssn);
           Match m2 = Regex.Match(taxID, ssn2);
           Match m3 = Regex.Match(taxID, ssn3);
           Match m1 = Regex.Match(taxID, ein);
           if (m.Success || m2.Success || m3.Success)
           {
               return 2;
           }
           else if (m1.Success)
           {
               return 1;
           }
           else
           {
               return 3;
           }
       }
        /// <summary>
        /// Inclusive at both ends: Between(6011, 6000, 6011) is true.
        /// </summary>
        public static bool Between<T>(T item, T low, T high) where T : IComparable {
            return item.CompareTo(low) >= 0 && item.CompareTo(high) <= 0;
        }

        public static string Redact(string input){
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                // Next's upper bound is exclusive, so letters run from a to y. A new Random is
                // seeded from the clock each pass, and the 20 ms sleep lets the tick count move so
                // consecutive letters come from different seeds; each character costs about 20 ms.
                int offset = (new Random((int)DateTime.Now.Ticks)).Next(97, 122);
                System.Threading.Thread.Sleep(20);
                char c = (char)offset;
                sb.Append(c);
            }

            return sb.ToString();
        }

        public static string RedactI(string input) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++) {
                sb.Append("0");
            }
            return sb.ToString();
        }
    }
}

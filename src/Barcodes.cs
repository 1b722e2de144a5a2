using System.Collections.Generic;
using System.Text;

namespace CalraZo
{
    /// <summary>
    /// Encodes Data for BarCode.Draw. Each Code 39 character is nine elements, bar and space in
    /// turn from a bar, each 't' (narrow) or 'w' (wide); characters are parted by one narrow space.
    /// </summary>
    public class Barcodes
    {
        public enum BarcodeEnum
        {
            Code39
        }

        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *$/+%";

        private static readonly string[] Code39Patterns =
        {
            "tttwwtwtt", "wttwttttw", "ttwwttttw", "wtwwttttt", "tttwwtttw", // 0-4
            "wttwwtttt", "ttwwwtttt", "tttwttwtw", "wttwttwtt", "ttwwttwtt", // 5-9
            "wttttwttw", "ttwttwttw", "wtwttwttt", "ttttwwttw", "wtttwwttt", // A-E
            "ttwtwwttt", "tttttwwtw", "wttttwwtt", "ttwttwwtt", "ttttwwwtt", // F-J
            "wttttttww", "ttwttttww", "wtwttttwt", "ttttwttww", "wtttwttwt", // K-O
            "ttwtwttwt", "ttttttwww", "wtttttwwt", "ttwtttwwt", "ttttwtwwt", // P-T
            "wwttttttw", "twwtttttw", "wwwtttttt", "twttwtttw", "wwttwtttt", // U-Y
            "twwtwtttt", "twttttwtw", "wwttttwtt", "twwtttwtt", "twttwtwtt", // Z - . space *
            "twtwtwttt", "twtwtttwt", "twtttwtwt", "tttwtwtwt"               // $ / + %
        };

        private static readonly Dictionary<char, string> Code39 = new Dictionary<char, string>();

        static Barcodes()
        {
            for (int i = 0; i < Code39Chars.Length; i++)
            {
                Code39[Code39Chars[i]] = Code39Patterns[i];
            }
        }

        public BarcodeEnum BarcodeType { get; set; }

        public string Data { get; set; }

        public string EncodedData { get; private set; }

        public string HumanText { get; private set; }

        /// <summary>
        /// Encodes "*" + Data + "*"; a character outside the Code 39 set throws.
        /// </summary>
        public void encode()
        {
            string text = "*" + Data + "*";
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (sb.Length > 0)
                    sb.Append('t');
                sb.Append(Code39[c]);
            }
            EncodedData = sb.ToString();
            HumanText = text;
        }
    }
}

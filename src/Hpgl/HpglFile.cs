// Replaces the program's own Hpgl.HpglFile, which no file held: an HPGL plot file read into the
// instructions HPGLActionObject draws.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Hpgl.Instructions;

namespace Hpgl
{
    /// <summary>
    /// Reads the whole file at once into Instructions, in file order. A PU or PD gives a PenUp or
    /// PenDown, followed by one PlotAbsolute for each coordinate pair it carries; a PA or PR gives
    /// the PlotAbsolute moves alone. PR makes the pairs of PU, PD and PR relative to the pen's
    /// position until a PA (or IN) makes them absolute again; they are stored as absolute
    /// positions. Every other instruction is skipped, the text of LB up to its end character too,
    /// and so is anything that is not HPGL, so a file of another format gives few or no
    /// instructions rather than an error.
    /// </summary>
    public class HpglFile
    {
        public List<IInstruction> Instructions { get; } = new List<IInstruction>();

        private bool relative;
        private double penX, penY;

        public HpglFile(string fileName)
        {
            string text = File.ReadAllText(fileName);
            int i = 0;
            while (i < text.Length)
            {
                if (!char.IsLetter(text[i]) || i + 1 >= text.Length || !char.IsLetter(text[i + 1]))
                {
                    i++;
                    continue;
                }
                string mnemonic = text.Substring(i, 2).ToUpperInvariant();
                i += 2;
                if (mnemonic == "LB")
                {
                    // A label's text runs to the end-of-text character (ETX).
                    int end = text.IndexOf('\u0003', i);
                    i = end < 0 ? text.Length : end + 1;
                    continue;
                }
                int start = i;
                while (i < text.Length && !char.IsLetter(text[i]) && text[i] != ';')
                    i++;
                Add(mnemonic, ReadNumbers(text.Substring(start, i - start)));
            }
        }

        private void Add(string mnemonic, List<double> numbers)
        {
            switch (mnemonic)
            {
                case "IN":
                    relative = false;
                    penX = penY = 0;
                    return;
                case "PU":
                    Instructions.Add(new PenUp());
                    break;
                case "PD":
                    Instructions.Add(new PenDown());
                    break;
                case "PA":
                    relative = false;
                    break;
                case "PR":
                    relative = true;
                    break;
                default:
                    return;
            }
            for (int k = 0; k + 1 < numbers.Count; k += 2)
            {
                penX = relative ? penX + numbers[k] : numbers[k];
                penY = relative ? penY + numbers[k + 1] : numbers[k + 1];
                Instructions.Add(new PlotAbsolute(penX, penY));
            }
        }

        /// <summary>
        /// The numbers of a parameter list, separated by commas or spaces.
        /// </summary>
        private static List<double> ReadNumbers(string parameters)
        {
            List<double> numbers = new List<double>();
            foreach (string part in parameters.Split(new[] { ',', ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    numbers.Add(value);
            }
            return numbers;
        }
    }
}

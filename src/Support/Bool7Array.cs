// Replaces the program's own Bool7Array, which no file held: the heads a G-code file uses, as the
// heads-check delegate declared in ProjectComposer.4.cs takes them.
namespace Repetrel
{
    /// <summary>
    /// One flag per head, copied from the bool array an ActionObject keeps in headsUsed; the
    /// callers of the heads-check delegate pass that array, which converts to this type.
    /// </summary>
    public class Bool7Array
    {
        private readonly bool[] flags;

        public Bool7Array(bool[] headsUsed)
        {
            flags = (bool[])headsUsed.Clone();
        }

        public int Length { get { return flags.Length; } }

        public bool this[int head] { get { return flags[head]; } }

        public static implicit operator Bool7Array(bool[] headsUsed)
        {
            return headsUsed == null ? null : new Bool7Array(headsUsed);
        }
    }
}

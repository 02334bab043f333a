namespace Utils
{
    /// <summary>
    /// One parsed G-code line, as OnPosChange hands it on.
    /// </summary>
    public class GCode
    {
        public string Line;
    }
}

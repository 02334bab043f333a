/*
 * Severity levels for HPGL messages, numbered so that Error compares greater than Warning, and
 * Warning greater than Info.
 */
namespace Hpgl
{
    public enum HpglErrorType
    {
        Info=0,
        Warning=1,
        Error=2
    }
}

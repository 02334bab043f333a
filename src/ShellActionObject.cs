using System;

namespace Repetrel
{
    /// <summary>
    /// A shell command object of the project tree (a .shelltxt file): its command is the text,
    /// kept with its recipe and font as XML.
    /// </summary>
    [Serializable]
    public class ShellActionObject : ActionObject
    {
        public ShellActionObject()
        {
            actionType = ActionType.Shell;
        }

        public static void WriteFileToXML(string FileName, ShellActionObject shellActionObject)
        {
            WriteObjectToXML(FileName, shellActionObject, typeof(ShellActionObject));
        }

        public static ShellActionObject getShellActionObjectFromXML(string FileName)
        {
            return (ShellActionObject)ReadObjectFromXML(FileName, typeof(ShellActionObject));
        }
    }
}

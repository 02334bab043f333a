using System;

namespace Repetrel
{
    /// <summary>
    /// A text message object of the project tree (a .smstxt file): the message is the text,
    /// sent to SMSNumber; kept with its recipe and font as XML.
    /// </summary>
    [Serializable]
    public class SMSActionObject : ActionObject
    {
        /// <summary>
        /// The phone number the message goes to; the tree shows it as the node's name.
        /// </summary>
        public string SMSNumber { get; set; } = "";

        public SMSActionObject()
        {
            actionType = ActionType.TextMessage;
        }

        public static void WriteFileToXML(string FileName, SMSActionObject smsActionObject)
        {
            WriteObjectToXML(FileName, smsActionObject, typeof(SMSActionObject));
        }

        public static SMSActionObject getSMSActionObjectFromXML(string FileName)
        {
            return (SMSActionObject)ReadObjectFromXML(FileName, typeof(SMSActionObject));
        }
    }
}

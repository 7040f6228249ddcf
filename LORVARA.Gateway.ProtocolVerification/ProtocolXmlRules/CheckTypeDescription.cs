/*
 * Attribute that holds the texts for a passed, warned and failed check, and reads them back from
 * the CheckType enum member it decorates.
 */
using System;

namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    internal class CheckTypeDescription : Attribute
    {
        public string PassText       { get; private set; }
        public string WarningText    { get; private set; }
        public string FailText       { get; private set; }

        /// <summary>
        /// One text serves all three outcomes.
        /// </summary>
        public CheckTypeDescription(string text) : this(text, text, text)
        {
        }

        /// <summary>
        /// Warning and fail share the second text.
        /// </summary>
        public CheckTypeDescription(string passText, string warningFailText) : this(passText, warningFailText, warningFailText)
        {
        }

        public CheckTypeDescription(string passText, string warningText, string failText)
        {
            this.PassText =     passText;
            this.WarningText =  warningText;
            this.FailText =     failText;
        }

        public static CheckTypeDescription Create(CheckType checkType)
        {
            var type = checkType.GetType();
            var name = Enum.GetName(type, checkType);
            var field = type.GetField(name);
            var attributes = field.GetCustomAttributes(typeof(CheckTypeDescription), false);
            // Null when the member has no such attribute; checkType must be a named enum member
            // for its field to be found.
            return attributes.Length == 1 ? (CheckTypeDescription)attributes[0] : null;
        }
    }
}

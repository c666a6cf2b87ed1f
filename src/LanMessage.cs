/*
 * Holds one message as plain properties: a LanCommand, an id string, a date, an after-execution
 * action, and one string, one int and one bool parameter. Each property reads and writes its
 * backing field with no checks, and the constructor fills in starting values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class LanMessage
    {
        private LanCommand _Command;
        public LanCommand Command
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Command; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Command = value; }
        }
        /// <summary>
        /// Null until assigned; nothing in this class creates an id.
        /// </summary>
        private string _MessageId;

        public string MessageId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _MessageId; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _MessageId = value; }
        }
        /// <summary>
        /// Not set by the constructor, so it stays default(DateTime), that is DateTime.MinValue,
        /// until assigned.
        /// </summary>
        private System.DateTime _Date;
        public System.DateTime Date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Date; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Date = value; }
        }
        private LanAfterMessageExecutionAction _AfterExecutionAction;
        public LanAfterMessageExecutionAction AfterExecutionAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _AfterExecutionAction; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _AfterExecutionAction = value; }
        }
        /// <summary>
        /// The string, int and bool parameters are separate slots that can all be set on one
        /// message; nothing in this class ties a command to the parameters it uses.
        /// </summary>
        private string _StringParam;
        public string StringParam
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _StringParam; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _StringParam = value; }
        }
        private int _IntParam;
        public int IntParam
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IntParam; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IntParam = value; }
        }

        private bool _BoolParam;
        public bool BoolParam
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BoolParam; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _BoolParam = value; }
        }

        /// <summary>
        /// Command and AfterExecutionAction start at None, the id and string parameter at null, the
        /// int at 0 and the bool at false; Date is left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanMessage()
        {
            _Command = LanCommand.None;
            _MessageId = null;
            _AfterExecutionAction = LanAfterMessageExecutionAction.None;
            _StringParam = null;
            _IntParam = 0;
            _BoolParam = false;
        }
    }
}

/*
 * Carries one configuration command aimed at a set of kiosks by ID, with a date, an action to take
 * after execution and three typed parameters plus a text blob. The command's argument travels in
 * whichever parameter field the command uses. The list and text properties never hand out null,
 * because each getter fills its field on first read.
 */
using System;
using System.Collections.Generic;

namespace LorroTra
{
    public class WebConfigMessage
    {
        private string _messageID;
        public string MessageID { get { return _messageID; } set { _messageID = value; } }

        private List<int> _kiosksID;
        /// <summary>
        /// Reading the list creates and stores an empty one when the field is null, so callers can
        /// add IDs at once; assigning null resets it, and the next read creates a new empty list.
        /// </summary>
        public List<int> KiosksID { get { if (_kiosksID == null) _kiosksID = new List<int>(); return _kiosksID; } set { _kiosksID = value; } }

        private WebConfigCommand _command;
        public WebConfigCommand Command { get { return _command; } set { _command = value; } }

        private DateTime _date;
        public DateTime Date { get { return _date; } set { _date = value; } }

        private WebConfigAfterMessageExecutionAction _afterExecutionAction;
        public WebConfigAfterMessageExecutionAction AfterExecutionAction { get { return _afterExecutionAction; } set { _afterExecutionAction = value; } }

        private string _stringParam;
        /// <summary>
        /// The constructor leaves this field null, but the getter replaces null with an empty
        /// string and keeps it, so readers never see null.
        /// </summary>
        public string StringParam { get { if (_stringParam == null) _stringParam = ""; return _stringParam; } set { _stringParam = value; } }

        private int _intParam;
        public int IntParam { get { return _intParam; } set { _intParam = value; } }

        private bool _boolParam;
        public bool BoolParam { get { return _boolParam; } set { _boolParam = value; } }

        private string _blob;
        public string Blob { get { if (_blob == null) _blob = ""; return _blob; } set { _blob = value; } }

        /// <summary>
        /// Command and after-execution action both start at None, and the kiosk list stays null
        /// until its first read.
        /// </summary>
        public WebConfigMessage()
        {
            _messageID = "";
            _kiosksID = null;
            _command = WebConfigCommand.None;
            _afterExecutionAction = WebConfigAfterMessageExecutionAction.None;
            _stringParam = null;
            _intParam = 0;
            _boolParam = false;
            _blob = "";
        }
    }
}

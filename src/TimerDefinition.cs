using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// Description d'un timer.
    /// </summary>
    public class TimerDefinition
    {
        #region fields

        private bool enabled;

        private int interval;

        #endregion

        #region properties

        /// <summary>
        /// Indique si le timer est activé
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Temps de répetition
        /// </summary>
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public TimerDefinition()
        {
            // A new definition is disabled with Interval 0; no range is enforced on Interval, so
            // zero or negative values are stored as given.
            Enabled = false;
            Interval = 0;
        }

        #endregion
    }
}

/*
 * A settings holder for window opacity: an enabled flag plus a static and a dynamic value. Both
 * values default to 1.0 with the flag off. The copy constructor starts from those defaults and
 * copies all three values from another instance, or keeps the defaults when given null. The
 * setters apply no range checks.
 */
namespace LorroTra
{
    public class WindowOpacity
    {
        private bool enabled;
        private double staticValue;
        private double dynamicValue;

        public WindowOpacity()
        {
            this.enabled = false;
            this.staticValue = 1.0;
            this.dynamicValue = 1.0;
        }

        /// <summary>
        /// With a null source the new instance equals one made by the parameterless constructor:
        /// disabled, with both values at 1.0.
        /// </summary>
        public WindowOpacity(WindowOpacity opacity)
        {
            this.enabled = false;
            this.staticValue = 1.0;
            this.dynamicValue = 1.0;
            if (opacity != null)
            {
                this.Enabled = opacity.Enabled;
                this.StaticValue = opacity.StaticValue;
                this.DynamicValue = opacity.DynamicValue;
            }
        }

        public bool Enabled
        {
            get
            {
               return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        public double DynamicValue
        {
            get
            {
                return this.dynamicValue;
            }
            set
            {
                this.dynamicValue = value;
            }
        }

        public double StaticValue
        {
            get
            {
                return this.staticValue;
            }
            set
            {
                this.staticValue = value;
            }
        }
    }
}

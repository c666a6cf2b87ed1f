/*
 * Holds one kiosk's descriptive fields and its creation and modification data as plain get/set
 * properties. Text fields start empty rather than null, ids start at 0, and both dates default to
 * the local clock time when the object is built.
 */
using System;
using System.Xml.Serialization;


namespace LorroTra
{
    public class WebConfigKiosk
    {
        int _kioskID = 0;
        string _kioskName = "";
        string _kioskInfo = "";
        string _kioskCity = "";
        string _kioskStreet = "";
        string _kioskCountry = "";
        /// <summary>
        /// Field initializers run for each new instance, so every object records its own creation
        /// moment in local time; DateTime.Now is read separately for each date, so the two can
        /// differ by a few ticks.
        /// </summary>
        DateTime _initDate = DateTime.Now;
        int _initUserID = 0;
        DateTime _modifiedDate = DateTime.Now;
        int _modifiedUser = 0;

        public int KioskID { get { return _kioskID; } set { _kioskID = value; } }
        public string Name { get { return _kioskName; } set { _kioskName = value; } }
        public string Info { get { return _kioskInfo; } set { _kioskInfo = value; } }
        public string City { get { return _kioskCity; } set { _kioskCity = value; } }
        public string Street { get { return _kioskStreet; } set { _kioskStreet = value; } }
        public string Country { get { return _kioskCountry; } set { _kioskCountry = value; } }
        public DateTime InitDate { get { return _initDate; } set { _initDate = value; } }
        public int InitUserID { get { return _initUserID; } set { _initUserID = value; } }
        public DateTime LastModifyDate { get { return _modifiedDate; } set { _modifiedDate = value; } }
        public int LastModifyUserID { get { return _modifiedUser; } set { _modifiedUser = value; } }
    }
}

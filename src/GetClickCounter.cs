/*
 * Defines the date interval choices used by the click counter report window.
 */
using System.Data.SQLite;

namespace LorroTra
{
    public enum DateInterval { Allways, Today, Day, Days}    

    public static partial class ClickCounterSettings
    {
    }
}

// Stand-in for the protector's licensing values, under the names the program calls. They answer
// as for a copy with no licence: not licensed, the evaluation locked and used up.
using System;
using System.Collections;

/// <summary>The protector's kinds of evaluation.</summary>
public enum EvaluationType
{
    Trial_Days
}

namespace SPdi42RTBEmVHLJ9Mym
{
    public static class ConfigValues
    {
        /// <summary>The extra licence information: none without a licence file.</summary>
        public static SortedList SK5PwGdqib() { return new SortedList(); }
        /// <summary>Licensed.</summary>
        public static bool kgbwxKTjNw() { return false; }
        /// <summary>Evaluation lock enabled.</summary>
        public static bool a9HwB71926() { return true; }
        /// <summary>Evaluation type.</summary>
        public static EvaluationType pRDPa4BJXD() { return EvaluationType.Trial_Days; }
        /// <summary>Evaluation time.</summary>
        public static int w6mwAwjGJV() { return 0; }
        /// <summary>Evaluation time used.</summary>
        public static int zhqwjMam3U() { return 1; }
        /// <summary>Expiration date lock enabled.</summary>
        public static bool XTuwVN9Rbd() { return false; }
        /// <summary>Expiration date.</summary>
        public static DateTime YCBPYyeUYM() { return DateTime.MinValue; }
        /// <summary>Number of uses lock enabled.</summary>
        public static bool cDmwbSZuvR() { return false; }
        /// <summary>Number of uses.</summary>
        public static int cTEw09aFs3() { return 0; }
        /// <summary>Number of uses so far.</summary>
        public static int rcAwJBAVFI() { return 0; }
        /// <summary>Number of instances lock enabled.</summary>
        public static bool IMtwSf53rh() { return false; }
        /// <summary>Number of instances.</summary>
        public static int MKpPUPLWfq() { return 0; }
    }
}

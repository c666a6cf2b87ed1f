namespace LorroTra
{
    /// <summary>
    /// Hidden text keys of the code protector for the keyboard's button keys. Nothing is decoded:
    /// as with a0sOizhKZt, each key is its own name.
    /// </summary>
    public class _CursorKeyIsPressed
    {
        public static readonly _CursorKeyIsPressed Instance = new _CursorKeyIsPressed();

        public string _CloseAndRestart { get { return "_CloseAndRestart"; } }
        public string _TurnOffTheScreen { get { return "_TurnOffTheScreen"; } }
        public string _KeyboardPlus { get { return "_KeyboardPlus"; } }
    }
}

namespace LorroTra
{
    public delegate void DesignModeControlClickEventHandler(object sender, DesignModeControlClickEventArgs e);
}

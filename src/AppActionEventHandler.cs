namespace LorroTra
{
    public delegate void AppActionEventHandler(object sender, AppActionEventArgs e);
}

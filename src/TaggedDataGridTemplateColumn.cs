namespace LorroTra
{
    /// <summary>
    /// A template column that carries a Tag (the grid's columns have none): the web configuration
    /// groups list keeps the name of its group id column there.
    /// </summary>
    public class TaggedDataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn
    {
        public object Tag { get; set; }
    }
}

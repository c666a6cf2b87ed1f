using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// List button parameters (name and value)
    /// </summary>
    public class ListParams 
    {
    }
}

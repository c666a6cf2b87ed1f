/*
 * Holds a title dictionary and a list of module items, and gathers the user files of every item
 * into one list.
 */
namespace LorroTra 
{
	using System.ComponentModel.Design;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;

	public class ListModuleDefinition
	{
		private TextDictionary f_Title = null;
		private ModuleListItemCollection f_Items = null;

		public ListModuleDefinition()
		{
		}

		public TextDictionary Title
		{
			// Both properties create their value on first read, so they never return null.
			// Assigning null only makes the next read create a fresh instance.
			get{if(f_Title == null) { f_Title = new TextDictionary(); } return f_Title;}
			set{  f_Title = value; }
		}

		public ModuleListItemCollection Items
		{
			get{if(f_Items == null) { f_Items = new ModuleListItemCollection(); } return f_Items;}
			set{  f_Items = value; }
		}

		public List<string> GetUserFiles()
		{
			List<string> fileList = new List<string>();
			foreach (ModuleListItem item in Items)
			{
				// Files are appended in item order and duplicates are kept, so no items gives an
				// empty list.
				fileList.AddRange(item.GetUserFiles());
			}
			return fileList;
		}
	}
}

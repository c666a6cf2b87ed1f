using System.Collections.Generic;


namespace LorroTra
{
   /// <summary>
   /// Represents settings to control the player
   /// </summary>
   public class PlayerManagerSettings
   {

      #region Fields

      private bool _enabled;
      private List<PlayerSettings> _players;
      #endregion

      #region Properties
      
      /// <summary>
      /// Represents if control is enabled
      /// </summary>
      public bool Enabled
      {
         get
         {
            return _enabled;
         }
         set
         {
            _enabled = value;

         }
      }

      /// <summary>
      /// Represents players on the Control Tab
      /// </summary>
      public List<PlayerSettings> Players
      {
         // Created on first read, so the getter never returns null, even after null was assigned.
         get { return _players == null ? (_players = new List<PlayerSettings>()) : _players; }
         set { _players = value; }
      }
      #endregion

      #region Public methods

      /// <summary>
      /// Returns all localy stored files that has been uploaded using attached images
      /// </summary>
      public List<string> GetUserFiles()
      {
         // Files follow the order of Players; duplicates are kept, and no players gives an empty
         // list.
         List<string> result = new List<string>();
         foreach (var player in Players)
         {
            result.AddRange(player.GetUserFiles());
         }
         return result;
      }
      
      #endregion
   }
}

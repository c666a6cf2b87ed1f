/*
 * Holds one settable flag for the camera, which starts out true.
 */
namespace LorroTra
{
  public class PostcardsModuleDefinition
  {
    bool camera_enabled = true;

    public bool CameraEnabled
    {
      get { return camera_enabled; }
      set { camera_enabled = value; }
    }
  }
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): imported by the project, nothing called; scenes load through Application and Host.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

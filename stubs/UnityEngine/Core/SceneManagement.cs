// Stand-ins for UnityEngine.SceneManagement: scenes are built by the host (the Player) when the
// engine loads them; loading one in Single mode unloads the others.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene only wraps the engine's scene record, so two Scene values are equal exactly when they
    /// wrap the same record. A Scene with no record, as GetSceneByName returns for an unknown name,
    /// is neither valid nor loaded. SceneManager hands every load and unload to the engine's
    /// request methods and hands back the operation that they report through.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal readonly Engine.SceneData m_Data;

        internal Scene(Engine.SceneData data)
        {
            m_Data = data;
        }

        public string name
        {
            get { return m_Data == null ? null : m_Data.Name; }
        }

        public bool isLoaded
        {
            get { return m_Data != null && m_Data.Loaded; }
        }

        public bool IsValid()
        {
            return m_Data != null && m_Data.Loaded;
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            if (m_Data != null)
            {
                foreach (GameObject go in m_Data.Roots)
                {
                    if (go)
                        roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        public override bool Equals(object obj)
        {
            return obj is Scene && ((Scene)obj).m_Data == m_Data;
        }

        public override int GetHashCode()
        {
            return m_Data == null ? 0 : m_Data.GetHashCode();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Data == b.m_Data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Data != b.m_Data;
        }
    }

    public static class SceneManager
    {
        public static int sceneCount
        {
            get { return Engine.LoadedScenes.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(Engine.LoadedScenes[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (Engine.SceneData s in Engine.LoadedScenes)
            {
                if (s.Name == name)
                    return new Scene(s);
            }
            return new Scene(null);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid())
                return false;
            Engine.ActiveScene = scene.m_Data;
            return true;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestSceneLoad(sceneName, mode, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestSceneLoad(sceneName, mode, op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestSceneUnload(scene.m_Data, op);
            return op;
        }
    }
}

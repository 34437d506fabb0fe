// Stands in for UnityEngine.SceneManagement: scenes are not written, so loading a scene gives an
// empty scene of that name (every root not kept by DontDestroyOnLoad is destroyed).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int m_Index;

        public int buildIndex
        {
            get { return m_Index; }
        }
    }

    public static class SceneManager
    {
        internal static string s_ActiveName = "Start";
        internal static int s_ActiveIndex = 0;

        sealed class Pending
        {
            internal string m_Name;
            internal int m_Index;
            internal AsyncOperation m_Op;
            internal int m_RequestFrame;
        }

        static readonly List<Pending> s_Pending = new List<Pending>();
        // Build indices: the first scene is 0, each other name gets the next index when first loaded.
        static readonly List<string> s_Names = new List<string>();

        static int IndexOf(string name)
        {
            if (s_Names.Count == 0)
            {
                s_Names.Add(s_ActiveName);
            }
            int i = s_Names.IndexOf(name);
            if (i < 0)
            {
                s_Names.Add(name);
                i = s_Names.Count - 1;
            }
            return i;
        }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_Index = s_ActiveIndex;
            return s;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Request(sceneName, -1, op);
            return op;
        }

        static void Request(string name, int index, AsyncOperation op)
        {
            Pending p = new Pending();
            p.m_Name = name;
            p.m_Index = index;
            p.m_Op = op;
            p.m_RequestFrame = Time.frameCount;
            s_Pending.Add(p);
        }

        // Called by the loop at the start of each frame. An async load reports progress 0.9 on the
        // first frame and completes on the next.
        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                Pending p = s_Pending[0];
                if (p.m_Op != null)
                {
                    if (p.m_Op.m_Progress < 0.9f || Time.frameCount <= p.m_RequestFrame + 1)
                    {
                        p.m_Op.m_Progress = 0.9f;
                        return;
                    }
                }
                s_Pending.RemoveAt(0);
                Activate(p);
            }
        }

        static void Activate(Pending p)
        {
            EngineLoop.UnloadSceneObjects();
            s_ActiveName = p.m_Name;
            s_ActiveIndex = p.m_Index < 0 ? IndexOf(p.m_Name) : p.m_Index;
            if (p.m_Op != null)
            {
                p.m_Op.Complete();
            }
        }
    }
}

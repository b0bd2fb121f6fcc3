using System;
using System.IO;
using Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The client as the host starts it: GameMain on a GameObject, frames of 1/30 s. Disposing ends it and clears the
/// scene, so that each test starts from nothing.
/// </summary>
public sealed class Client : IDisposable
{
    public const float Frame = 1f / 30f;

    private readonly GameObject m_main;

    public Client()
    {
        GameFilePathDef.MinimapDirPath = Directory.CreateTempSubdirectory("minimap").FullName;
        m_main = new GameObject("GameMain");
        m_main.AddComponent<GameMain>();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Frame)); i++)
        {
            FrameDriver.Step(Frame);
        }
    }

    public GameObject Find(string path)
    {
        Transform found = UIManager.Instance.uiRoot.transform.Find(path);
        return found ? found.gameObject : null;
    }

    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(m_main);
        foreach (GameObject root in new System.Collections.Generic.List<GameObject>(FrameDriver.roots))
        {
            UnityEngine.Object.DestroyImmediate(root);
        }
        FrameDriver.EndOfFrame();
    }
}

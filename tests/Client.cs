using System;
using System.IO;
using Common;
using Game.Setting;
using Network;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The client as the host starts it: the server stand-in on loopback, GameMain on a GameObject, frames of 1/30 s.
/// Disposing ends it and clears the scene, so that each test starts from nothing.
/// </summary>
public sealed class Client : IDisposable
{
    public const float Frame = 1f / 30f;

    public readonly GameServer.Server server = new GameServer.Server(0, null);

    private readonly GameObject m_main;

    private uint m_marker;

    /// <summary>
    /// Starts the client; with start, runs its first frame, which opens the main panel.
    /// </summary>
    public Client(bool start = true)
    {
        GameFilePathDef.MinimapDirPath = Directory.CreateTempSubdirectory("minimap").FullName;
        Networker.Instance.port = server.Port;
        m_main = new GameObject("GameMain");
        m_main.AddComponent<GameMain>();
        WaitFor(() => server.ClientCount == 1);
        if (start)
        {
            FrameDriver.Step(Frame);
        }
    }

    /// <summary>
    /// The server sends the lines; returns once the client has handled them (a marker setting sent after them
    /// has arrived).
    /// </summary>
    public void Send(params string[] lines)
    {
        foreach (string line in lines)
        {
            server.Send(line);
        }
        uint marker = ++m_marker;
        server.Send("GS2U_GameSetting {\"m_key\":65535,\"m_value\":" + marker + "}");
        uint value = 0;
        // Lets the lines arrive together, so that they are handled in one frame.
        System.Threading.Thread.Sleep(20);
        WaitFor(() =>
        {
            FrameDriver.Step(Frame);
            return GameSettingData.Instance.TryGetServerDataFromDict(65535, ref value) && value == marker;
        });
    }

    /// <summary>
    /// The messages the client has sent, once the given count has reached the server.
    /// </summary>
    public string[] Sent(int count)
    {
        WaitFor(() => server.Received.Length >= count);
        return server.Received;
    }

    public static void WaitFor(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            System.Threading.Thread.Sleep(2);
        }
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

    public string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Clicks the object at the path; false when it cannot be clicked.
    /// </summary>
    public bool Click(string path)
    {
        return NGUIInput.Click(Find(path));
    }

    public static T Open<T>() where T : UIScene
    {
        return UIManager.Instance.FindUISceneByType<T>();
    }

    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(m_main);
        foreach (GameObject root in new System.Collections.Generic.List<GameObject>(FrameDriver.roots))
        {
            UnityEngine.Object.DestroyImmediate(root);
        }
        FrameDriver.EndOfFrame();
        server.Dispose();
    }
}

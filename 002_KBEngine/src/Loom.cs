/*
 * Lets other threads hand work to the main thread. QueueOnMainThread adds an action to a locked
 * static list. The Update of the single persistent Loom object runs everything queued so far, once
 * per frame. Initialize must first run on the main thread: it records that thread's id and creates
 * the object, which survives scene loads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

//
// Loom.cs
// 把其他线程(网络、SDK回调)的工作排队, 在主线程的下一帧执行
//
public class Loom : MonoBehaviour
{
    /// <summary>
    /// Holds the single Loom component; once set, Initialize returns at once.
    /// </summary>
    private static Loom current;
    /// <summary>
    /// Stays 0 until Initialize has run, which QueueOnMainThread reads as main thread not yet
    /// known.
    /// </summary>
    private static int iMainThreadID;
    private static readonly List<Action> listQueued = new List<Action>();

    // 在主线程调用: 创建常驻的Loom对象
    public static void Initialize()
    {
        if (current != null)
        {
            return;
        }
        iMainThreadID = Thread.CurrentThread.ManagedThreadId;
        GameObject goLoom = new GameObject("Loom");
        DontDestroyOnLoad(goLoom);
        current = goLoom.AddComponent<Loom>();
    }

    public static void QueueOnMainThread(Action action)
    {
        lock (listQueued)
        {
            listQueued.Add(action);
        }
        // Creates the Loom object only on the main thread, or when no thread has been recorded
        // yet. An action queued from another thread before that waits in the list until something
        // calls Initialize.
        if (current == null && (iMainThreadID == 0 || iMainThreadID == Thread.CurrentThread.ManagedThreadId))
        {
            Initialize();
        }
    }

    private void Update()
    {
        List<Action> listRun;
        lock (listQueued)
        {
            // Takes a copy of the queue and clears it under the lock, then runs the actions
            // outside the lock. An action can therefore queue more work without deadlocking, and
            // that work runs on the next frame.
            listRun = new List<Action>(listQueued);
            listQueued.Clear();
        }
        foreach (Action action in listRun)
        {
            action();
        }
    }
}

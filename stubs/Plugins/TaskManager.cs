// Stand-in for TaskManager, the public coroutine helper script that src/Task.cs wraps: CreateTask gives a TaskState
// that runs a coroutine on a hidden TaskManager component (on a DontDestroyOnLoad GameObject made at first use),
// which can be paused, resumed and stopped, and raises Finished(manual) when the coroutine ends or is stopped.
using System.Collections;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    public class TaskState
    {
        public delegate void FinishedHandler(bool manual);

        public event FinishedHandler Finished;

        private readonly IEnumerator coroutine;
        private bool running;
        private bool paused;
        private bool stopped;

        public TaskState(IEnumerator c)
        {
            coroutine = c;
        }

        public bool Running { get { return running; } }

        public bool Paused { get { return paused; } }

        public void Pause()
        {
            paused = true;
        }

        public void Unpause()
        {
            paused = false;
        }

        public void Start()
        {
            running = true;
            Driver().StartCoroutine(CallWrapper());
        }

        public void Stop()
        {
            stopped = true;
            running = false;
        }

        private IEnumerator CallWrapper()
        {
            yield return null;
            while (running)
            {
                if (paused)
                    yield return null;
                else if (coroutine != null && coroutine.MoveNext())
                    yield return coroutine.Current;
                else
                    running = false;
            }
            FinishedHandler handler = Finished;
            if (handler != null)
                handler(stopped);
        }
    }

    private static TaskManager singleton;

    public static TaskState CreateTask(IEnumerator coroutine)
    {
        return new TaskState(coroutine);
    }

    private static TaskManager Driver()
    {
        if (singleton == null)
        {
            GameObject go = new GameObject("TaskManager");
            DontDestroyOnLoad(go);
            singleton = go.AddComponent<TaskManager>();
        }
        return singleton;
    }
}

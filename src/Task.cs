/*
 * Wraps a coroutine in a TaskManager.TaskState so callers can start, stop, pause and resume it. It
 * relays the state's Finished event, with its manual flag, to this wrapper's own subscribers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Task {
    private TaskManager.TaskState task;

    public delegate void FinishedHandler(bool manual);
    public event FinishedHandler Finished;

    public Task(IEnumerator c, bool autoStart = true) {
        this.task = TaskManager.CreateTask(c);
        this.task.Finished += new TaskManager.TaskState.FinishedHandler(this.TaskFinished);
        if (autoStart) {
            this.Start();
        }
    }
    public bool Running {
        get { return this.task.Running; }
    }

    public bool Paused {
        get { return this.task.Paused; }
    }

    public void Start() {
        this.task.Start();
    }

    public void Stop() {
        this.task.Stop();
    }

    public void Pause() {
        this.task.Pause();
    }

    public void Unpause() {
        this.task.Unpause();
    }

    private void TaskFinished(bool manual) {
        // Copied to a local so an unsubscribe between the null check and the call cannot leave a
        // null delegate to invoke.
        FinishedHandler handler = Finished;
        if (handler != null) {
            handler(manual);
        }
    }
}

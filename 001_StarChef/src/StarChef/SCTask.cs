using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    ///@class SCTask
    ///A class that represents a task that can be executed.
    public abstract class SCTask : CRoot
    {
        private SCTaskStatus mStatus;
        private List<SCTask> mSubTasks;
        private object mInfo;

        ///Constructor for the task.
        public SCTask()
        {
            // Every task starts inactive, so ActivateIfInactive will activate it once.
            mStatus = SCTaskStatus.eTaskInactive;
            mSubTasks = null;
            mInfo = null;
        }

        ///The task destructor.
        public override void Dispose()
        {
            
            RemoveSubTasks();
            if (mSubTasks != null)
            {
                mSubTasks = null;
            }
        }

        ///Overriddable handler that gets called when the task should be paused
        public virtual void PauseTask()
        {
        }

        ///Overriddable handler that gets called when the task should be resumed
        public virtual void ResumeTask()
        {
        }

        ///Overriddable handler that gets called when the task should be aborted
        public virtual void AbortTask()
        {
        }

        ///Set the status of the task.
        ///@param[in] inStatus the status
        public void SetStatus(SCTaskStatus inStatus)
        {
            mStatus = inStatus;
        }

        ///Get the status of the task.
        ///@return the task's status
        public SCTaskStatus GetStatus()
        {
            return mStatus;
        }

        ///Returns if the task is inactive.
        ///@return if the task is inactive
        public bool IsInactive()
        {
            return (mStatus == SCTaskStatus.eTaskInactive);
        }

        ///Returns if the task is active.
        ///@return if the task is active
        public bool IsActive()
        {
            return (mStatus == SCTaskStatus.eTaskActive);
        }

        ///Returns if the task has completed.
        ///@return if the task has completed
        public bool HasCompleted()
        {
            return (mStatus == SCTaskStatus.eTaskCompleted);
        }

        ///Returns if the task has failed.
        ///@return if the task has failed
        public bool HasFailed()
        {
            return (mStatus == SCTaskStatus.eTaskFailed);
        }

        ///Returns if the task has been canceled.
        ///@return if the task has been canceled
        public bool WasCancelled()
        {
            return (mStatus == SCTaskStatus.eTaskCancelled);
        }

        ///Return the task's info.
        ///@return the task's info
        public object GetInfo()
        {
            return mInfo;
        }

        ///Set the task's info.
        ///@param[in] inInfo the task's info
        public void SetInfo(object inInfo)
        {
            mInfo = inInfo;
        }

        ///Add a sub-task to the task.
        ///@param[in] inTask the task to add
        public void AddSubTask(SCTask inTask)
        {
            // The list is created only when the first sub-task is added, so tasks without
            // sub-tasks never allocate one.
            if (mSubTasks == null)
            {
                mSubTasks = new List<SCTask>();
            }

            mSubTasks.Add(inTask);
        }

        ///Add sub-tasks to the task.
        ///@param[in] inTasks the tasks to add
        public void AddSubtasks(List<SCTask> inTasks)
        {
            if (mSubTasks == null)
            {
                mSubTasks = new List<SCTask>();
            }

            // Throws if inTasks is null; duplicates are queued again and would run twice.
            foreach (SCTask task in inTasks)
            {
                mSubTasks.Add(task);
            }
        }

        ///Remove all sub-tasks from the task.
        public void RemoveSubTasks()
        {
            if (mSubTasks != null)
            {
                // Only the front sub-task is terminated, and only when it has completed; any other
                // queued sub-tasks are dropped without Terminate.
                if (mSubTasks.Count > 0)
                {
                    if(mSubTasks[0].HasCompleted())
                    {
                        mSubTasks[0].Terminate();
                    }
                }
                mSubTasks.Clear();
                // Releases the list's spare capacity once it is empty.
                mSubTasks.TrimExcess();
            }
        }

        ///Executes the current sub-task attached to the task.
        ///@param[in] inDelta game step delta
        ///@return sub-task's status
        public SCTaskStatus ExecuteSubTasks(float inDelta)
        {
            // A null list means no sub-task was ever added; that counts as completed, just like an
            // emptied queue.
            if (mSubTasks == null)
            {
                return SCTaskStatus.eTaskCompleted;
            }

            //clear out any finished sub-tasks
            while ((mSubTasks.Count > 0) &&
                   ((mSubTasks[0].HasCompleted() || (mSubTasks[0].HasFailed() || mSubTasks[0].WasCancelled()))))
            {
                mSubTasks[0].Terminate();
                mSubTasks.RemoveAt(0);
            }
            if (mSubTasks.Count > 0)
            {
            
                SCTaskStatus taskStatus = mSubTasks[0].Execute(inDelta);
            
                // When the front sub-task has just stopped being active and more are queued, the
                // chain is reported active, so the caller keeps running it. For example, if the
                // first of three sub-tasks fails, Active is returned and the next one runs on the
                // following step.
                if (mSubTasks[0].IsActive() == false && mSubTasks.Count > 1)
                {
                    return SCTaskStatus.eTaskActive;
                }
            
                return taskStatus;
            }
            else
            {
                return SCTaskStatus.eTaskCompleted;
            }
        }

        ///Activates the task if it is currently inactive.
        public void ActivateIfInactive()
        {
            // Tasks that have completed, failed or been cancelled are not reactivated here.
            if (IsInactive() == true)
            {
                Activate();
            }
        }

        ///Activate the task.
        public abstract void Activate();

        ///Execute the task.
        ///@param[in] inDelta game step delta
        ///@return task's new status
        public abstract SCTaskStatus Execute(float inDelta);

        ///Terminates the task.
        public virtual void Terminate()
        {
            RemoveSubTasks();
        }

        ///Overriddable handler for when a message is sent to the task
        ///@param[in] inMsg message being sent
        ///@return true if the message was handled
        public virtual bool HandleMessage(SCMessage inMsg)
        {
            // Only the front sub-task receives the message, even if it has finished but has not
            // yet been cleared.
            if (mSubTasks != null && mSubTasks.Count > 0)
            {
                return mSubTasks[0].HandleMessage(inMsg);
            }
            return false;
        }
    };
}

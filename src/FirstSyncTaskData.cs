/*
 * Snapshots a task's tags and notes into new arrays, so later changes to the task's collections
 * don't show here.
 */
namespace IronCow
{
    using System.Linq;

    internal class FirstSyncTaskData
    {
        public string[] Tags { get; private set; }

        public TaskNote[] Notes { get; private set; }

        public FirstSyncTaskData(Task task)
        {
            this.Tags = task.Tags.ToArray();
            this.Notes = task.Notes.ToArray();
        }
    }
}

/*
 * Holds a task's tags and notes as lists that the constructor creates empty, so neither starts
 * null.
 */
namespace IronCow
{
    using System.Collections.Generic;

    public class Task
    {
        public List<string> Tags { get; private set; }

        public List<TaskNote> Notes { get; private set; }

        public Task()
        {
            this.Tags = new List<string>();
            this.Notes = new List<TaskNote>();
        }
    }
}

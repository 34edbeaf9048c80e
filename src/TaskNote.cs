/*
 * Declares an empty note type held in Task.Notes.
 */
namespace IronCow
{
    public class TaskNote
    {
    }
}

/*
 * Declares an empty State class that holds no data and has no behavior.
 */
namespace LORVIRA.Wiser.Logic.History
{
    /// <summary>
    /// Summary description for State.
    /// </summary>
    public class State
    {
        public State()
        {
        }
    }
}

/*
 * Declares two ShowHome overloads: one parameterless, one taking a view object.
 */
namespace EVTEVO.P306Tool
{
    public interface IShell
    {
        void ShowHome();
        void ShowHome(object view);
    }
}

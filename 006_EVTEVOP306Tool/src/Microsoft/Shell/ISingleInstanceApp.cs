using System.Collections.Generic;

namespace Microsoft.Shell
{
    /// <summary>
    ///     Defines the method that will be called when the first instance of the application receives notification
    ///     that a second instance has tried to run.
    /// </summary>
    public interface ISingleInstanceApp
    {
        // #### Public methods

        /// <summary>
        ///     Gets called when a second instance signals the application that they want to start.
        /// </summary>
        /// <param name="args">
        ///     The second instance's command line arguments, presented in the same format that would normally be presented in the static Main() method (i.e the first argument is the current executable's path and the user's first parameter starts at index 1).
        /// </param>
        /// <returns>
        ///     Whether the application considers the sent command line arguments to be acceptable.
        /// </returns>
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}

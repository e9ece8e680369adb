/*
 * Caliburn.Micro conductor that shows a text string indented from the left. DisplayText raises
 * change notification, and TextMargin is derived from the indent given to the constructor.
 */
using Caliburn.Micro;
using System.Windows;

namespace EVTEVO.NimbleTool.ViewModels
{
    public class BlankViewModel : Conductor<object>
    {
        public BlankViewModel(string textToDisplay, int indentChange)
        {
            displayMe = textToDisplay;
            indent = indentChange;
        }

        #region Private Members

        /// <summary>
        /// Both initial values are overwritten by the constructor, so the default indent of 40
        /// never takes effect.
        /// </summary>
        private string displayMe = string.Empty;
        private int indent = 40;

        #endregion

        #region Public Properties

        public Thickness TextMargin
        {
            get
            {
                // The indent becomes the left margin only; indentChange 20 gives
                // Thickness(20,0,0,0). No notification is raised, because indent changes only in
                // the constructor.
                return new Thickness(indent, 0, 0, 0);
            }
        }

        public string DisplayText
        {
            get
            {
                return displayMe;
            }

            set
            {
                displayMe = value;

                this.NotifyOfPropertyChange(() => this.DisplayText);
            }
        }

        #endregion
    }
}

/*
 * Holds the list of languages a dialog offers and an accept command that raises RequestClose, so
 * whoever listens can close the dialog. Static helpers return the language display names.
 */
namespace Dialogs.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Dialogs.Commanding;
    using Dialogs.Resources.Strings;

    public class LanguageDialogViewModel
    {
        /// <summary>
        /// Created on the first read of AcceptCommand and reused afterwards, so every binding gets
        /// the same instance.
        /// </summary>
        private GetCommand<object> acceptCommand;

        public ICommand AcceptCommand
        {
            get
            {
                if (this.acceptCommand == null)
                {
                    this.acceptCommand = new GetCommand<object>(this.AcceptCommandExecute);
                }

                return this.acceptCommand;
            }
        }

        private void AcceptCommandExecute(object parameter)
        {
            // The sender is this view model and the event args are empty.
            this.RequestClose(this, new EventArgs());
        }

        /// <summary>
        /// The setter stores the given list reference as is, so later changes to that list show
        /// through the property.
        /// </summary>
        private List<string> applicationLanguages;

        /// <summary>
        /// Gets or sets the ApplicationLanguages.
        /// </summary>
        public List<string> ApplicationLanguages
        {
            get { return this.applicationLanguages; }
            set { this.applicationLanguages = value; }
        }

        public event EventHandler RequestClose;

        /// <summary>
        /// Each helper returns the matching Texts entry, typed as object.
        /// </summary>
        internal static object GetEnglishName() { return Texts.English; }
        internal static object GetFrenchName() { return Texts.French; }
        internal static object GetPolishName() { return Texts.Polish; }
    }
}

/*
 * The menu's view contract: its view model link and the two language checks.
 */
namespace MenuModule.View
{
    public interface IMenuView
    {
        global::MenuModule.ViewModel.IMenuViewModel CurrentViewModel { get; set; }

        void CheckNoteLanguage(string languageName);

        void CheckWorkingLanguage(string languageName);
    }
}

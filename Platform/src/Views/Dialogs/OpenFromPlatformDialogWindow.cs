namespace Platform.Views.Dialogs
{
    /// <summary>
    /// The platform browser that opens the picked document of this calculation unit as its Result.
    /// </summary>
    internal class OpenFromPlatformDialogWindow : PlatformBrowserDialogWindow
    {
        public OpenFromPlatformDialogWindow(string calculationUnitId) : base(calculationUnitId)
        {
            Model.WindowCloseAction = () =>
            {
                Result = Model.PlatformElement;
                this.DialogResult = true;
            };
        }

        internal PlatformElement Result { get; private set; }
    }
}

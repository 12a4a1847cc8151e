namespace LorneLia.Desktop
{
    /// <summary>
    /// The main window as the presenter sees it.
    /// </summary>
    public interface IShellView
    {
        void ShowView();
    }
}

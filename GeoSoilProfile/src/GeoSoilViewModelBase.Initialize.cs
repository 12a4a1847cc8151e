namespace GeoSoilProfile
{
    public abstract partial class GeoSoilViewModelBase
    {
        /// <summary>
        /// Starts the view model from the constructor, once the column switches are set.
        /// </summary>
        protected abstract void InitializeViewModel(object viewModel);
    }
}

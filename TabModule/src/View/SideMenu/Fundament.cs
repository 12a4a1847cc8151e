namespace TabModule.View.SideMenu
{
    /// <summary>
    /// The design logic the soils panel prepares each time it is shown. No file says what its
    /// special initialisation sets up, so it does nothing.
    /// </summary>
    public class Fundament
    {
        public static readonly Fundament Instance = new Fundament();

        public Fundament DesignLogic
        {
            get { return this; }
        }

        public void SpecialInit()
        {
        }
    }
}

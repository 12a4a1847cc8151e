namespace ResultsModule
{
    /// <summary>
    /// The unit service the input views are handed; they call no member of it.
    /// </summary>
    public interface IUnitService
    {
    }

    public class UnitService : IUnitService
    {
    }
}

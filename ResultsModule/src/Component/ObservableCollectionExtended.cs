using System;
using System.Collections.ObjectModel;

namespace ResultsModule.Component
{
    /// <summary>
    /// The soil layer collections of the results and of the wall sides; serializable, since they
    /// are saved with the project.
    /// </summary>
    [Serializable]
    public class ObservableCollectionExtended<T> : ObservableCollection<T>
    {
    }
}

/*
 * Wraps the Labels resource manager so XAML can look up localized strings by key through an
 * indexer.
 */
using System.Resources;

namespace Platform.Assets.Resources
{
  public class ResourceProvider
  {
    /// <summary>
    /// One shared wrapper serves every ResourceProvider instance.
    /// </summary>
    public static ResourceProvider.Manager LabelsInstance = new ResourceProvider.Manager(Platform.Assets.Resources.Labels.ResourceManager);

    public class Manager
    {
      public Manager(ResourceManager manager)
      {
        ResourceManager = manager;
      }

      ResourceManager ResourceManager { get; set; }

      public string this[string name]
      {
        get
        {
          // ResourceManager.GetString returns null for a key it does not have.
          return ResourceManager.GetString(name);
        }
      }
    }

    public Manager Labels
    {
      get
      {
        return LabelsInstance;
      }
    }
  }
}

/*
 * Builds a fixed, in-memory hierarchy of projects, each holding documents, each holding plain
 * items. The constructor creates the whole tree eagerly and exposes it through one observable
 * collection, so anything bound to AllProjects sees the full data as soon as the object exists.
 * Nothing is loaded from outside; every name and count is literal in the constructor.
 */
#region Usings

using System.Collections.ObjectModel;

#endregion

namespace Platform.Model
{
    public class Projects
    {
        /// <summary>
        /// The class raises no property-change notice, so bindings track changes made inside this
        /// collection but not a replacement collection assigned later.
        /// </summary>
        public ObservableCollection<Project> AllProjects { get; set; }

        public Projects()
        {
            // The first project has three documents with four, two and four items; the second has
            // one document with four items, giving 2 projects, 4 documents and 14 items in all.
            AllProjects = new ObservableCollection<Project>() {

                new Project() { 
                    // Item and document names repeat across the tree, and nothing here requires
                    // them to be unique.
                    Name = "OBVOVAN Office",
                    Documents = new ObservableCollection<Document>() {
                        new Document() { Name = "[EC2] Test 1",
                            Items = new ObservableCollection<Item>() {
                                new Item() {Name = "Calculation notes"},
                                new Item() {Name = "Calculation description"},
                                new Item() {Name = "Comment: Jan K."},
                                new Item() {Name = "Image: Marek B"}
                        }
                        },
                        new Document() { Name = "[EC5] Slab" ,
                            Items = new ObservableCollection<Item>() {
                                new Item() {Name = "Calculation notes"},
                                new Item() {Name = "Calculation description"}
                            }},
                        new Document() { Name = "[EC7] Xnode",
                            Items = new ObservableCollection<Item>() {
                                new Item() {Name = "Comment: Jan K."},
                                new Item() {Name = "Image: Marek B"},
                                new Item() {Name = "Calculation notes"},
                                new Item() {Name = "Calculation description"}
                            }}
                    }
                },

                new Project() { 
                    Name = "Office in Krakow",
                    Documents = new ObservableCollection<Document>() {
                        new Document() { Name = "[EC2] Test 3",
                            Items = new ObservableCollection<Item>() {
                                new Item() {Name = "Calculation notes"},
                                new Item() {Name = "Calculation description"},
                                new Item() {Name = "Comment: Jan K."},
                                new Item() {Name = "Image: Marek B"}
                        }
                    }
                }
                }

            };



        }

    }
}

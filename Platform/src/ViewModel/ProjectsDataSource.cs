/*
 * Holds app-wide static lists for a project browser: loaded projects, distinct project names and
 * owners, all known tags, the user's selected tags, and commands that add or remove selected tags.
 * The static constructor creates the two tag commands, fills projects, names, owners and global
 * tags from a local project list, then builds one Tag per global tag, marked selected if
 * SelectedTags holds it. OnGetUserProjectsCompleted later refreshes AllProjects from an
 * asynchronous result. All state is static, so every instance and binding shares the same
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BIM.PlatformAccessLayer.NorvaRoPlatform;

using Platform.ViewModel.TreeView;

namespace Platform.ViewModel
{
    class ProjectsDataSource
    {
        #region static members

        /// <summary>
        /// Assigning a new collection through the setter swaps the shared instance, so a binding
        /// still holding the old one stops seeing changes; clearing and refilling keeps bindings
        /// live.
        /// </summary>
        private static ObservableCollection<ProjectViewModel> _allProjects = new ObservableCollection<ProjectViewModel>();

        public static ObservableCollection<ProjectViewModel> AllProjects
        {
            get { return _allProjects; }
            set { _allProjects = value; }
        }

        /// <summary>
        /// The placeholder text sits at index 0, so real names start at index 1; owners below
        /// follow the same layout.
        /// </summary>
        private static ObservableCollection<string> _projectsNames = new ObservableCollection<string>{"Select project"};

        public static ObservableCollection<string> ProjectsNames
        {
            get { return _projectsNames; }
            set { _projectsNames = value; }
        }

        private static ObservableCollection<string> _projectOwners = new ObservableCollection<string>{"Select owner"};

        public static ObservableCollection<string> ProjectOwners
        {
            get { return _projectOwners; }
            set { _projectOwners = value; }
        }       

        public static ObservableCollection<string> TimeRangeOptions
        {
            // Each read builds a fresh collection, so changes made to a returned list are lost on
            // the next read.
            get { return new ObservableCollection<string>{"Select time range","Last week","Last month","Last year"}; }

        }

        private static ObservableCollection<string> _globalTags = new ObservableCollection<string>();
        public static ObservableCollection<string> GlobalTags
        {
            get { return _globalTags; }
            set { _globalTags = value; }
        }

        private static ObservableCollection<string> _selectedTags = new ObservableCollection<string>();

        public static ObservableCollection<string> SelectedTags
        {
            get { return _selectedTags; }
            set { _selectedTags = value; }
        }


        /// <summary>
        /// Filled once in the static constructor from GlobalTags and SelectedTags as they stand at
        /// that moment.
        /// </summary>
        private static ObservableCollection<Tag> _manageTags = new ObservableCollection<Tag>();

        public static ObservableCollection<Tag> ManageTags
        {
            get { return _manageTags; }
            set { _manageTags = value; }
        }


        #region commands
        public static ICommand AddNewTagCommand { get; set; }

        /// <summary>
        /// A non-string argument becomes null through the cast and is ignored, as are empty and
        /// whitespace-only text.
        /// </summary>
        private static void AddNewTag(object param)
        {
            string newTag = param as string;
            if (!String.IsNullOrWhiteSpace(newTag))
            {
                // A tag already selected is skipped entirely, so selecting "pipes" twice leaves
                // one entry.
                if (!SelectedTags.Contains(newTag))
                {
                    if (!GlobalTags.Contains(newTag))
                    {
                        GlobalTags.Add(newTag);
                    }
                    // The new tag goes to the front, so the most recently added tag appears first.
                    SelectedTags.Insert(0, newTag);
                }
            }
        }


        public static ICommand RemoveTagCommand { get; set; }

        /// <summary>
        /// Here only null or empty text is ignored; removing a tag that is not selected leaves
        /// SelectedTags unchanged.
        /// </summary>
        private static void RemoveTag(object param)
        {
            string tagToRemove = param as string;
            if (!String.IsNullOrEmpty(tagToRemove))
            {
                SelectedTags.Remove(tagToRemove);
            }
        }



        #endregion

        #endregion


        #region public members

        /// <summary>
        /// Clears and refills the existing AllProjects collection, so a binding holding it sees the
        /// loaded projects. A null result leaves the current projects untouched.
        /// </summary>
        public void OnGetUserProjectsCompleted(object sender, GetUserProjectsCompletedEventArgs args)
        {
            // Error and cancellation are checked first, so Result is only read after a successful
            // call.
            if (args.Error != null || args.Cancelled)
            {
                return;
            }
            var projects = args.Result;
            if (projects != null)
            {
                AllProjects.Clear();
                foreach (ProjectInfo p in projects)
                {
                    AllProjects.Add(new ProjectViewModel(p));
                }
            }
        }
        #endregion
        /// <summary>
        /// The commands are created before any project is read, and both accept any parameter
        /// because their can-execute check returns true.
        /// </summary>
        static ProjectsDataSource()
        {
            var all_projects = new List<ProjectInfo>();


            AddNewTagCommand = new DelegateCommand(AddNewTag, o => true);
            RemoveTagCommand = new DelegateCommand(RemoveTag, o => true);


            foreach (ProjectInfo p in all_projects)
            {
                AllProjects.Add(new ProjectViewModel(p));
                // Names and owners are kept distinct: two projects named "A" add "A" once.
                if (!ProjectsNames.Contains(p.Name)) ProjectsNames.Add(p.Name);
                if (!ProjectOwners.Contains(p.Owner)) ProjectOwners.Add(p.Owner);

                try
                {
                    foreach (DocumentInfo d in p.Documents)
                    {
                        if (d.Tags != null)
                        {
                            foreach (string t in d.Tags)
                            {
                                // Covers the case where GlobalTags was replaced with null through
                                // its setter; otherwise a tag is added only if absent, so each tag
                                // appears once.
                                if (GlobalTags == null)
                                {
                                    GlobalTags = new ObservableCollection<string>();
                                    GlobalTags.Add(t);
                                }
                                else
                                {
                                    if (!GlobalTags.Contains(t))
                                    {
                                        GlobalTags.Add(t);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            foreach (string s in GlobalTags)
            {
                // Runs after every project has been read, so each distinct tag gets exactly one
                // Tag entry.
                _manageTags.Add(new Tag() { TagName = s, IsSelected = SelectedTags.Contains(s) });
            }
        }

    }
}

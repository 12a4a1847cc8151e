/*
 * View model that gives a WPF view the support distribution and zone settings of the shared
 * PileDataModel, fetched through GetPileModel on each access and read and written directly. The
 * chosen distribution is shown as a localized name. Its position in AllSupportsDistriburions is
 * cast to and from the model's AllSupportsDistributions enum. A Uniform choice shows A, while any
 * other shows the zone fields. It refreshes all bindings when the culture changes and registers
 * with ControlUpdate, so outside code can make it re-announce its properties after changing the
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ResultsModule;
using BIMCommonUtils.Resources;
using GeoCommonUtils;
using PilesModule.View;
using ResultsModule.Resource;
using PilesModule.View;
using System.Windows;

namespace PilesModule.ViewModel
{
    public class SolveModelViewModel : INotifyPropertyChanged, ISolveModelViewModel, GeoCommonUtils.ControlUpdate.IControlUpdate
    {
        private string supportsDistributionAlongAxis;
        private bool aIsVisible;
        private bool zonesAreVisible;
        private List<string> allSupportsDistributions;

        public SolveModelViewModel(ISolveModelView view)
        {
            PileDataModel pileModel = PileDataModel.GetPileModel();
            CultureInfoResourceManager.CultureInfoChanged += CultureInfoResourceManager_CultureInfoChanged;
            // Reading AllSupportsDistriburions here fills allSupportsDistributions before the
            // setter runs and needs it for IndexOf. The setter then writes the same choice back to
            // the model.
            SupportsDistributionAlongAxis = AllSupportsDistriburions[(int)pileModel.CurrentSupportsDistribution];
            // The fields are set directly, so no change events are raised while constructing.
            aIsVisible = pileModel.CurrentSupportsDistribution == PileDataModel.AllSupportsDistributions.Uniform;
            zonesAreVisible = !aIsVisible;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
        }

        private void CultureInfoResourceManager_CultureInfoChanged(object sender, EventArgs e)
        {
            // An empty property name tells WPF that every property changed, so the list and the
            // selected name are re-read in the new language.
            OnPropertyChanged("");
        }

        public string SupportsDistributionAlongAxis
        {
            get
            {
                // Count() reads AllSupportsDistriburions and rebuilds the list in the current
                // language, so an enum value of 1 returns the current text of
                // Pile_M_Positioning_01. This getter also resynchronises the visibility flags.
                int currentIndex= (int)PileDataModel.GetPileModel().CurrentSupportsDistribution;
                if (currentIndex < AllSupportsDistriburions.Count())
                {
                    AIsVisible = PileDataModel.GetPileModel().CurrentSupportsDistribution == PileDataModel.AllSupportsDistributions.Uniform;
                    ZonesAreVisible = !aIsVisible;
                    return allSupportsDistributions[currentIndex];
                }
                // An index beyond the list's two names falls back to the name last stored by the
                // setter.
                return supportsDistributionAlongAxis;
            }
            set
            {
                // A name not in the list, such as the null or old-language name the combo box sends
                // when the list is rebuilt for a new language, leaves the choice as it is.
                if (allSupportsDistributions.IndexOf(value) < 0)
                    return;
                supportsDistributionAlongAxis = value;
                // The name's position in the list becomes the enum value, so the list order must
                // match the enum order.
                PileDataModel.GetPileModel().CurrentSupportsDistribution = (PileDataModel.AllSupportsDistributions)
                    allSupportsDistributions.IndexOf(supportsDistributionAlongAxis);
                PileDataModel.GetPileModel().CurrentSupportsDistributionName = supportsDistributionAlongAxis;
                AIsVisible = PileDataModel.GetPileModel().CurrentSupportsDistribution == PileDataModel.AllSupportsDistributions.Uniform;
                ZonesAreVisible = !aIsVisible;
                OnPropertyChanged("SupportsDistributionAlongAxis");
            }
        }

        public double A
        {
            get => PileDataModel.GetPileModel().SupportsDist_A;
            set
            {
                if (value == PileDataModel.GetPileModel().SupportsDist_A)
                    return;
                PileDataModel.GetPileModel().SupportsDist_A = value;
                OnPropertyChanged("A");
            }
        }

        public double HI
        {
            get => PileDataModel.GetPileModel().HI;
            set
            {
                // Equal values and heights above the pile length are ignored: with a length of 10,
                // setting 12 leaves HI unchanged. HII is announced too so its binding re-reads the
                // model.
                if (value == PileDataModel.GetPileModel().HI || value> PileDataModel.GetPileModel().Length)
                    return;
                PileDataModel.GetPileModel().HI = value;
                OnPropertyChanged("HI");
                OnPropertyChanged("HII");
            }
        }

        public double HII
        {
            get => PileDataModel.GetPileModel().HII;
        }

        public double AI
        {
            get => PileDataModel.GetPileModel().AI;
            set
            {
                if (value == PileDataModel.GetPileModel().AI)
                    return;
                PileDataModel.GetPileModel().AI = value;
                OnPropertyChanged("AI");
            }
        }

        public double AII
        {
            get => PileDataModel.GetPileModel().AII;
            set
            {
                if (value == PileDataModel.GetPileModel().AII)
                    return;
                PileDataModel.GetPileModel().AII = value;
                OnPropertyChanged("AII");
            }
        }
        public List<string> AllSupportsDistriburions
        {
            get
            {
                // Each read builds a new list from the current-culture strings and replaces the
                // cached field the setter searches.
                allSupportsDistributions = new List<string>();
                allSupportsDistributions.Add(ResultsModuleStrings.Pile_M_Positioning_00);
                allSupportsDistributions.Add(ResultsModuleStrings.Pile_M_Positioning_01);
                return allSupportsDistributions;
            }
        }


        public bool AIsVisible
        {
            get => aIsVisible;
            set
            {
                if (value == aIsVisible) return;
                aIsVisible = value;
                OnPropertyChanged("AIsVisible");
            }
        }
        public bool ZonesAreVisible
        {
            get => zonesAreVisible;
            set
            {
                if (value == zonesAreVisible) return;
                zonesAreVisible = value;
                OnPropertyChanged("ZonesAreVisible");
            }
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // A null name raises nothing, while an empty one still does, meaning all properties.
            if (propertyName != null && PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public ISolveModelView CurrentView { get => null; set { } }

        /// <summary>
        /// Lets outside code that changed the model make the view re-read every bound value,
        /// including the visibility flags.
        /// </summary>
        public void ControlUpdate()
        {
            OnPropertyChanged("A");
            OnPropertyChanged("HI");
            OnPropertyChanged("HII");
            OnPropertyChanged("AI");
            OnPropertyChanged("AII");
            OnPropertyChanged("SupportsDistributionAlongAxis");
            OnPropertyChanged("AIsVisible");
            OnPropertyChanged("ZonesAreVisible");
        }
    }
}

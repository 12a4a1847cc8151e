/*
 * Tests the partial safety factor view model without running its constructor. ViewModel makes an
 * uninitialized instance and uses reflection to set the private fields the constructor would fill:
 * the model, a clone of its criteria, the engine and the package index. One test switches to the
 * user-defined package, accepts a value, then edits and cancels, and finally returns to the
 * standard package. The other test reads the reference factor properties from a bare instance.
 */
using System.Reflection;
using System.Runtime.Serialization;
using PartialSafetyFactorsModule.ViewModel;
using SheetPileWallAlgorithm;
using SheetPileWallClassModel;
using Xunit;

namespace LorneLia.Tests
{
    public class PartialSafetyFactorsTests
    {
        // The constructor reads the model and the engine from WPF's Application, which Mono lacks:
        // the window's view model is handed them as its constructor takes them.
        private static PartialSafetyFactorsViewModel ViewModel(SheetPileWallModel model, Engine engine)
        {
            var viewModel = (PartialSafetyFactorsViewModel)FormatterServices.GetUninitializedObject(typeof(PartialSafetyFactorsViewModel));
            Set(viewModel, "_model", model);
            Set(viewModel, "_critria", model.CalculationCriteria.Clone());
            Set(viewModel, "_completePartialModel", engine);
            // Index 1 selects the user-defined package and 0 the standard one, as the assertions
            // on IsUserDefined show.
            Set(viewModel, "_partialFactorPackageIndex", model.CalculationCriteria.IsUserDefined ? 1 : 0);
            // The close request gets a subscriber because no window is attached to hear it.
            viewModel.RequestClose += delegate { };
            return viewModel;
        }

        private static void Set(object target, string field, object value)
        {
            // GetField returns null for a misspelled or renamed field, so the test then fails with
            // a NullReferenceException.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        [Fact]
        public void UserValuesAreAcceptedCancelRestoresThemAndTheStandardSetComesBack()
        {
            var model = new SheetPileWallModel();
            var engine = new Engine();
            engine.Initialize(model);
            engine.SetCalculationParameters();
            // The standard gammaGp after SetCalculationParameters, which must come back once the
            // standard package is chosen again.
            double standard = model.CalculationCriteria.gammaGp;
            PartialSafetyFactorsViewModel viewModel = ViewModel(model, engine);

            viewModel.PartialFactorPackageIndex = 1;
            Assert.True(model.CalculationCriteria.IsUserDefined);
            viewModel.GammaGpA1 = 2.0;
            viewModel.OKWindowCommand.Execute(null);
            // 3.0 is entered after OK and then cancelled, so the model must keep the 2.0 accepted
            // before.
            viewModel.GammaGpA1 = 3.0;
            viewModel.CloseWindowCommand.Execute(null);
            Assert.Equal(2.0, model.CalculationCriteria.gammaGp);

            viewModel.PartialFactorPackageIndex = 0;
            Assert.False(model.CalculationCriteria.IsUserDefined);
            Assert.Equal(standard, viewModel.GammaGpA1);
        }

        [Fact]
        public void ReferenceValuesAreTheTableRowsOfTheirFactors()
        {
            new SheetPileWallModel();
            // No constructor has run, so these reference properties are read with no instance
            // field set.
            var viewModel = (PartialSafetyFactorsViewModel)FormatterServices.GetUninitializedObject(typeof(PartialSafetyFactorsViewModel));

            Assert.Equal(new[] { 1.0, 1.0, 1.3, 0.0 }, new[] { viewModel.GammaGpA2, viewModel.GammaGnA2, viewModel.GammaQpA2, viewModel.GammaQnA2 }, new Near());
            Assert.Equal(new[] { 1.25, 1.25, 1.0 }, new[] { viewModel.GammaFiPrimM2, viewModel.GammaCPrimM2, viewModel.GammaGammaM2 }, new Near());
            Assert.Equal(new[] { 1.0, 1.0, 1.0, 1.0 }, new[] { viewModel.GammaRvR1, viewModel.GammaRvR3, viewModel.GammaRhR1, viewModel.GammaReR4 }, new Near());
            Assert.Equal(new[] { 1.1, 1.0, 1.1 }, new[] { viewModel.Gamma_aR1, viewModel.Gamma_aR3, viewModel.Gamma_aR4 }, new Near());
        }

        private class Near : System.Collections.Generic.IEqualityComparer<double>
        {
            /// <summary>
            /// Values match within 1e-6, so table values such as 1.1 or 1.25 compare equal despite
            /// binary rounding.
            /// </summary>
            public bool Equals(double x, double y) { return System.Math.Abs(x - y) < 1e-6; }
            /// <summary>
            /// A constant hash puts every value in one bucket, so equality rests on Equals alone.
            /// </summary>
            public int GetHashCode(double value) { return 0; }
        }
    }
}

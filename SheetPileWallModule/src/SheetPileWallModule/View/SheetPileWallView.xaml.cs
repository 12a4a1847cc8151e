/*
 * User control for a sheet pile wall input form: the constructor builds the elements declared in
 * XAML, then configures each named validation rule with a unit name and two numeric bounds.
 * CurrentViewModel reads and writes the control's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils.Validators;
using GeoCommonUtils.Resources;
using ResultsModule;
using SheetPileWallModule.ViewModel;
using GeoCommonUtils;
using static GeoCommonUtils.Utils;

namespace SheetPileWallModule.View
{
    /// <summary>
    ///     Логика взаимодействия для SheetPileWallView.xaml
    /// </summary>
    public partial class SheetPileWallView : UserControl, ISheetPileWallView
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SheetPileWallView"/> class.
        /// </summary>
        /// <param name="unitService"> Сервис единиц измерения. </param>
        public SheetPileWallView(IUnitService unitService)
        {
            // Must run before the SetUpValidation calls, because the validation rule fields are
            // created from the XAML here and are null until then.
            InitializeComponent();

            // Each call passes a rule, a unit name, then a lower and an upper bound.
            SetUpValidation(WelValidationRule, UnitNames.MomentOfInertia, 1e-07, 100);
            SetUpValidation(WplValidationRule, UnitNames.MomentOfInertia, 1e-07, 100);
            SetUpValidation(StrengthOfSteelValidationRule, UnitNames.NoUnit, 0, 100);
            SetUpValidation(StrengthOfSteel2ValidationRule, UnitNames.NoUnit, 0, 100);
            SetUpValidation(AnchorLevelValidationRule, UnitNames.RobotStructureDimension, 0.01, 1e6);
            SetUpValidation(DepthExcavationValidationRule, UnitNames.RobotStructureDimension, 0.01, 100000);

            SetUpValidation(CharacteristicConstantLoadValidationRule, UnitNames.LoadPerArea, 0, 1e6);
            SetUpValidation(CharacteristicVariableLoadValidationRule, UnitNames.LoadPerArea, 0, 1e6);
        }

        /// <summary>
        /// Вью модель представления.
        /// </summary>
        public ISheetPileWallViewModel CurrentViewModel
        {
            // The "as" cast yields null when no DataContext is set or it is not an
            // ISheetPileWallViewModel.
            get => DataContext as ISheetPileWallViewModel;
            set => DataContext = value;
        }
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
 
namespace GeoSoilProfile.SoilViewer
{
    /// <summary>
    /// Класс с координатами для стрелочки
    /// </summary>
    public class VerticalArrow : Arrow
    {
        
        /// <summary>
        /// Указывает, что строка пуста и при этом нужно показывать высоту уровня
        /// </summary>
        bool showLevelHeight;

        /// <summary>
        /// TextBlock для описания грунтов
        /// </summary>
        TextBlock descriptionTextBlock;

        //Смещение для строек слоев
        int textOffset;
        //RotateTransform для повзрота TextBlock
        RotateTransform rotateTransform;

        /// <summary>
        /// Для номенклатурных стрелок: левый уровень
        /// </summary>
        LevelLine leftLevel;
        /// <summary>
        /// Для номенклатурных стрелок: правый уровень
        /// </summary>
        LevelLine rightLevel;

        //Ширина и высота текста
        double textWidth;

        double textHeight;

        /// <summary>
        /// The thickness arrow of the layer between two level lines, with its description.
        /// </summary>
        public VerticalArrow(LevelLine leftLevel, LevelLine rightLevel, int textOffset, string description, ViewerSettings vSettings, bool showLevelHeight)
            : base(leftLevel.X2 - 5, leftLevel.YCoord + 2, rightLevel.X2 + 5, rightLevel.YCoord - 2, vSettings)
        {
            this.leftLevel = leftLevel;
            this.rightLevel = rightLevel;
            this.showLevelHeight = showLevelHeight;
            this.descriptionTextBlock = new TextBlock();
            this.rotateTransform = new RotateTransform(-90);
            SetOffset(textOffset);
            SetText(description, vSettings.mainTextBrush);
            CalculateArrow();
        }

        /// <summary>
        /// Получает или задает описание грунта
        /// </summary>
        public string SoilDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return this.descriptionTextBlock.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { this.descriptionTextBlock.Text = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetPosition(double X1, double Y1, double X2, double Y2)
        {
            // The end X is forced to the start X so the arrow is always vertical; the X2 passed in
            // is ignored.
            X2 = X1;
            base.SetPosition(X1, Y1, X2, Y2);
        }

        //Вычисление высоты и длины единичного TextBlock
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MeasureText(TextBlock e)
        {

            FormattedText formattedText = new FormattedText(
                                        e.Text,
                                        System.Globalization.CultureInfo.CurrentCulture,
                                        System.Windows.FlowDirection.LeftToRight,
                                        new Typeface(e.FontFamily, e.FontStyle, e.FontWeight, e.FontStretch),
                                        10,
                                        e.Foreground);
            textWidth = formattedText.Width;
            textHeight = formattedText.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateTextPosition()
        {
            MeasureText(descriptionTextBlock);
            //Текст помещается вдоль стрелки
            if (Math.Abs(arrowBody.Y2 - arrowBody.Y1) > textWidth)
            {
                this.descriptionTextBlock.FontSize = 10;
                descriptionTextBlock.RenderTransform = this.rotateTransform;
                // Horizontal text is rotated about its top-left corner, so Top is set to the
                // arrow's middle plus half the text width to centre it; e.g. arrow from 100 to 200
                // with text width 60 gives Top = 200 - 50 + 30 = 180.
                this.descriptionTextBlock.SetValue(Canvas.TopProperty, Math.Max(arrowBody.Y1, arrowBody.Y2) - Math.Abs(arrowBody.Y1 - arrowBody.Y2) / 2 + textWidth / 2);
                // The rotated text is shifted left of the arrow by one font size plus the offset
                // from SetOffset.
                this.descriptionTextBlock.SetValue(Canvas.LeftProperty, arrowBody.X1 - descriptionTextBlock.FontSize - textOffset);
            }
            else
            {
                this.descriptionTextBlock.RenderTransform = null;
                this.descriptionTextBlock.FontSize = 8;
                // Unrotated text is centred on the arrow's middle by subtracting half the measured
                // height.
                this.descriptionTextBlock.SetValue(Canvas.TopProperty, Math.Max(arrowBody.Y1, arrowBody.Y2) - Math.Abs(this.arrowBody.Y1 - this.arrowBody.Y2) / 2 - textHeight / 2);
                descriptionTextBlock.SetValue(Canvas.LeftProperty, (this.arrowBody.X1 + 5));
            }
        }

        //Выставление цвета для текстовых элементов
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetText(string e, SolidColorBrush x)
        {
            if (this.showLevelHeight)
            {
                // When the level height is shown, any given description is replaced with an empty
                // string.
                this.descriptionTextBlock.Text = "";
            }
            else
            {
                this.descriptionTextBlock.Text = e;
            }
            this.descriptionTextBlock.Foreground = x;
        }

        /// <summary>
        /// Задает смещение внутрь стрелки
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOffset(int offset)
        {
            this.textOffset = offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<FrameworkElement> GetShapes()
        {
            List<FrameworkElement> collection = base.GetShapes();
            //Если нужно TextBlock в коллекции надо выводить до стрелочки
            //Тогда при изменении размеров, стрелочка не будет накрывать TextBlock
            if (this.showLevelHeight)
                collection.RemoveAt(0);
            
            // Position must be updated before the TextBlock is returned so it is placed for the
            // current arrow length.
            UpdateTextPosition();
            collection.Add(this.descriptionTextBlock);

            return collection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void CalculateArrow()
        {
            base.CalculateArrow();
            if (this.showLevelHeight)
            {
                // Extends the arrow end by 2 units when the level height is shown.
                arrowBody.Y2 = arrowBody.Y2 + 2;
            }
        }

        //Вынесено в отдельный метод для ускорения отрисовки при масштабировании
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resize()
        {
            // The arrow runs from 2 below the left level to 2 above the right level; leftLevel and
            // rightLevel must be set before Resize is called.
            SetPosition(this.leftLevel.X2 - 5, this.leftLevel.YCoord + 2, this.rightLevel.X2 + 5, this.rightLevel.YCoord - 2);
            // CalculateArrow must run after SetPosition and before UpdateTextPosition, which reads
            // arrowBody.
            this.CalculateArrow();
            UpdateTextPosition();
        }
    }
}

namespace LorneLia.Desktop {
   /// <summary> Класс описывает сущность "Расчетная таблица" </summary>
   public class Calculation {
      /// <summary> Угол внутреннего трения </summary>
      public double Fi { get; set; }

      /// <summary> Удельный вес с расчетными коэффициентами надежности [кН/m3] </summary>
      public double GammaPrim { get; set; }

      /// <summary> Интегральная характеристика сопротивления &Zeta;&lt;sub&gt;c&lt;/sub&gt; </summary>
      public double Zc { get; set; }

      /// <summary> Поправка к силам активного давления для грунтов связных </summary>
      public double Hz { get; set; }

      /// <summary> Активного давления для грунтов связных </summary>
      public double N0 { get; set; }
   }
}

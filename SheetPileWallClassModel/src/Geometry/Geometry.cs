/*
 * Holds the inputs of one sheet pile wall case as a plain serializable record: wall type and
 * profile, level and load numbers, water switches for each side, section and factor values, and
 * manufacturer strings. Nearly every property reads or writes its own private field with no
 * checks, so any value, including negative, zero or null, is kept as given. Four properties are
 * derived instead: includeWater, isGroundWater, isWaterLevelDifference and zwH compute their
 * results from includeLeftWater, includeRightWater, zwL, zwP and zD on every read, and they ignore
 * assignments. Because the derived properties hold no state, the stored values can be set in any
 * order, and each read reflects the latest values.
 */
using System;
using SheetPileWallClassModel.Enums;
namespace SheetPileWallClassModel.Geometry;

/// <summary>
/// Runtime serialization under [Serializable] copies the private fields, so only the stored values
/// below travel with an instance. The four derived properties have no fields and are recomputed
/// from the restored values.
/// </summary>
[Serializable]
public class Geometry
{
    /// <summary>
    /// After construction, the enum fields hold their enum's zero value until a caller assigns one.
    /// </summary>
    private WallTypes _wallType;

    private WallProfiles _wallProfile;

    /// <summary>
    /// The profile class is stored as an int, so it is always a whole number. Nothing here limits
    /// its range.
    /// </summary>
    private int _wallProfileClass;

    private double _pk;

    private double _zD;

    private double _zA;

    private double _zwL;

    private double _zwP;

    private double _qk;

    private bool _isLifeLoadEnabled;

    /// <summary>
    /// Apart from the profile class, this is the only numeric input held as an int. A fractional
    /// value cannot be stored, so a double must be converted by the caller before assignment.
    /// </summary>
    private int _fy;

    private double _gammawd;

    private bool _includeLeftWater;

    private bool _includeRightWater;

    private double _z0;

    private double _delataA;

    private double _wpl;

    private double _wel;

    private double _betaB;

    private double _gammaM0;

    /// <summary>
    /// The three manufacturer strings stay null until they are assigned, so readers must handle
    /// null.
    /// </summary>
    private string _manufacturerName;

    private string _manufacturerProfile;

    private string _manufacturerType;

    public WallTypes WallType
    {
        // NoInlining makes each accessor a real method call rather than an inlined field access.
        // The same attribute pair repeats on every stored property and changes no values.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _wallType;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _wallType = value;
        }
    }

    public WallProfiles WallProfile
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _wallProfile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _wallProfile = value;
        }
    }

    public int WallProfileClass
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _wallProfileClass;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _wallProfileClass = value;
        }
    }

    /// <summary>
    /// Besides its own use, zD feeds zwH whenever includeLeftWater is false, so changing it shifts
    /// that derived height.
    /// </summary>
    public double zD
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _zD;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _zD = value;
        }
    }

    public double zA
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _zA;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _zA = value;
        }
    }

    /// <summary>
    /// isWaterLevelDifference compares zwL with zwP by exact double equality, so levels of 3.0 and
    /// 3.0000001 count as different.
    /// </summary>
    public double zwL
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _zwL;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _zwL = value;
        }
    }

    /// <summary>
    /// zwP is the starting level of zwH in both cases. For example, zwP = 5 with zwL = 2 and left
    /// water on gives 3. With left water off and zD = 8, it gives 5 - 8 = -3, and nothing clamps a
    /// negative result.
    /// </summary>
    public double zwP
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _zwP;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _zwP = value;
        }
    }

    public double pk
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _pk;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _pk = value;
        }
    }

    public double qk
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _qk;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _qk = value;
        }
    }

    /// <summary>
    /// The flag is only stored. Nothing here ties it to qk, so qk keeps its value while the flag is
    /// false.
    /// </summary>
    public bool IsLifeLoadEnabled
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _isLifeLoadEnabled;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _isLifeLoadEnabled = value;
        }
    }

    public int fy
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _fy;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _fy = value;
        }
    }

    public double gammawd
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _gammawd;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _gammawd = value;
        }
    }

    /// <summary>
    /// The result is true only when both sides are flagged: left true with right false gives false.
    /// </summary>
    public bool includeWater
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return includeLeftWater && includeRightWater;
        }
        // The setter discards the value, so assigning includeWater changes nothing. The result
        // follows includeLeftWater and includeRightWater alone.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    /// <summary>
    /// Ground water stands behind the wall.
    /// </summary>
    public bool isGroundWater { get => includeRightWater; set { } }

    /// <summary>
    /// The water levels on the two sides differ; with no water in the excavation they always do.
    /// </summary>
    public bool isWaterLevelDifference { get => !includeLeftWater || zwL != zwP; set { } }

    /// <summary>
    /// Height over which the net water pressure grows: from zwP down to zwL, or down to the
    /// excavation level zD when the excavation holds no water.
    /// </summary>
    public double zwH { get => zwP - (includeLeftWater ? zwL : zD); set { } }

    /// <summary>
    /// isWaterLevelDifference, zwH and includeWater all read this left-side switch. Turning it off
    /// changes zwH from zwP - zwL to zwP - zD and forces isWaterLevelDifference to true.
    /// </summary>
    public bool includeLeftWater
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _includeLeftWater;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _includeLeftWater = value;
        }
    }

    /// <summary>
    /// includeWater and isGroundWater both read this right-side switch, and isGroundWater returns
    /// it unchanged. Clearing it makes includeWater false whatever the left side holds.
    /// </summary>
    public bool includeRightWater
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _includeRightWater;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _includeRightWater = value;
        }
    }

    public double z0
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _z0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _z0 = value;
        }
    }

    /// <summary>
    /// The value is stored as given. No other property here reads it or derives anything from it.
    /// </summary>
    public double delataA
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _delataA;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _delataA = value;
        }
    }

    /// <summary>
    /// Wpl, Wel, BetaB and gammaM0 are each stored independently, and no relation between them is
    /// checked or computed here.
    /// </summary>
    public double Wpl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _wpl;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _wpl = value;
        }
    }

    public double Wel
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _wel;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _wel = value;
        }
    }

    public double BetaB
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _betaB;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _betaB = value;
        }
    }

    public double gammaM0
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _gammaM0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _gammaM0 = value;
        }
    }

    /// <summary>
    /// The value is kept exactly as assigned, with no trimming or validation.
    /// </summary>
    public string ManufacturerName
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _manufacturerName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _manufacturerName = value;
        }
    }

    public string ManufacturerProfile
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _manufacturerProfile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _manufacturerProfile = value;
        }
    }

    public string ManufacturerType
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return _manufacturerType;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            _manufacturerType = value;
        }
    }

    /// <summary>
    /// The constructor sets nothing, so a new instance has zero numbers, false switches, null
    /// strings and zero-valued enums. With these defaults, isWaterLevelDifference reads true
    /// because left water is off, and zwH reads 0 - 0 = 0.
    /// </summary>
    public Geometry()
    {
    }
}

/*
 * Stand-in for the device library's enumerations (SELDAVIK.MP85AToolkit), not the original.
 * Where the program spells one value in two ways, both names carry the same number. Unit names
 * are the unit text, as the program shows their ToString() as labels.
 */
using System;

namespace SELDAVIK.MP85AToolkit
{
    public enum Units
    {
        NoUnit, V, mA, A, W, kW, Hz, kHz, Imp, kImp, percent, promille, ppm,
        g, kg, t, oz, lb, N, kN, MN, Nm, Ncm, kNm, ftlb, inlb, inoz,
        Pa, hPa, kPa, MPa, bar, mbar, psi,
        mm, cm, m, inch, deg, rad, s, ps, S,
        mps, kmph, mph, ftps, kt, rpm, Upmin, radps, lph, lpmin
    }

    /// <summary>Bridge input range.</summary>
    public enum ElectricalRanges { R0V004PV, R0V1PV, R1VPV }

    public enum SensorTypes { FULLBRIDGE, HALFBRIDGE, LVDT, POTI, DC10V, SSI, COUNTER, TIME }

    public enum SSIBaudrates { KB100, KB200, KB500, KB1000 }

    public enum SSICodings { DUALCODE, GRAYCODE }

    public enum SSIResolutions { BIT12, BIT13, BIT24, BIT25 }

    public enum TurnDirection { OFF, ON }

    public enum ZeroIndex { OFF, ON }

    /// <summary>Kind of an evaluation window (the number is its code in result files).</summary>
    public enum WindowTypes : ushort { NONE = 0, TOLERANCE = 1 }

    public enum MMCStates { NOMMC, READY }
}

using UnityEngine;

public class ComonOperator : SingletonOneScene<ComonOperator>
{
    /// <summary>
    /// Below 1000 as it is; from 1000 on with one decimal and K, M or B, so 7500 gives 7.5K.
    /// </summary>
    public string FormatNumber(int number)
    {
        if (number >= 1000000000)
        {
            return (number / 1000000000f).ToString("0.0") + "B";
        }
        if (number >= 1000000)
        {
            return (number / 1000000f).ToString("0.0") + "M";
        }
        if (number >= 1000)
        {
            return (number / 1000f).ToString("0.0") + "K";
        }
        return string.Empty + number;
    }
}

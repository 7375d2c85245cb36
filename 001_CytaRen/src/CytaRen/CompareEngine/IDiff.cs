/*
 * Contract for diffing two lists of elements into CSubstringResult values.
 */
using System.Collections.Generic;
using SLF.Algorithm;

namespace CytaRen.CompareEngine
{
    interface IDiff<T>
    {
        List<CSubstringResult> CalculateDiff(IList<T> first, IList<T> second);
    }
}

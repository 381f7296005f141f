/*
 * Creates the shared skin and colour data only if absent; repeat calls keep them.
 */
using FlappyColors.Runtime.Data;

namespace FlappyColors.Runtime.Utilities.GameUtilities;

public static class InitializeCommonData
{
    public static void Perform()
    {
        SkinsData.Instance ??= new SkinsData();
        ColorMap.Instance ??= new ColorMap();
    }
}

/*
 * Ranks localization quality from zero, unlocalized, up to three, good.
 */
namespace Fenlevan.Edge.Server.Hardware.Models;

public enum LocalizationState
{
    Unlocalized = 0,

    LocalizedPoor = 1,

    LocalizedMedium = 2,

    LocalizedGood = 3
}

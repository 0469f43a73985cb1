/*
 * Holds the game's version text as a compile-time constant string.
 */
using System;

public class Version
{
    public const string VersionNumber = "1.35";
}

namespace LorroTra
{
    /// <summary>
    /// How a KeyboardKey is labelled and behaves: by the keyboard layout (Default), by a fixed
    /// caption, as a lock key that toggles, as a numeric pad key or as a window button.
    /// </summary>
    public enum KeyboardKeyType
    {
        Default,
        Caption,
        Toggled,
        Numpad,
        Button
    }
}

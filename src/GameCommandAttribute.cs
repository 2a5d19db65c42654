/*
 * Marks a method as a script command; an empty Name means the method's own name.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class GameCommandAttribute : Attribute
{
    public string Name { get; }

    public GameCommandAttribute(string name)
    {
        Name = name;
    }
}

/*
 * Drives the built level from standard input, one command per line. "step n" runs n frames of the
 * engine loop, and "print path" and "set path value" read or write a field or property. Any other
 * first word names a method, which is called with the remaining words as its arguments. The car
 * gets RCC components only when one argument is exactly "rcc". A failing line is printed with its
 * error message, and reading goes on until input ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one level: builds the scene, then turns each line of standard input into frames, settings,
/// readings or taps.
/// </summary>
public static class Program
{
    /// <summary>
    /// NonPublic and Static let commands reach private and static members. FlattenHierarchy also
    /// brings in public static members of base classes, such as Instance on the singletons.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
    static HUDMenuEventListner hud;

    public static void Main(string[] args)
    {
        hud = Level.Build(args.Contains("rcc"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Repeated spaces collapse into one separator, and a blank line is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Reflection wraps a called method's exception in a TargetInvocationException, so
                // the inner exception's message is shown. For errors raised here, such as a bad
                // number, the exception's own message is shown.
                Console.WriteLine(line + ": " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] words)
    {
        if (words[0] == "step")
        {
            // Each frame is 0.02 seconds of game time.
            EngineLoop.Step(int.Parse(words[1]));
        }
        else if (words[0] == "print")
        {
            // A path that names only an object, or ends at a component, has no member, so the
            // owner itself is printed.
            MemberInfo member = Resolve(words[1], out object owner, out _);
            Console.WriteLine(member == null ? owner : Value(owner, member));
        }
        else if (words[0] == "set")
        {
            MemberInfo member = Resolve(words[1], out object owner, out _);
            if (member is FieldInfo field)
            {
                field.SetValue(owner, Parse(words[2], field.FieldType));
            }
            else
            {
                PropertyInfo property = (PropertyInfo)member;
                property.SetValue(owner, Parse(words[2], property.PropertyType));
            }
        }
        else
        {
            // Without a dot, the method is looked up on the HUD listener. With a dot, the part
            // before the last dot is resolved, and its value is the target. For example,
            // SoundManager.SoundManager.CarHorn finds the SoundManager component on the
            // SoundManager object and calls CarHorn on it.
            string path = words[0];
            object owner = hud;
            Type type = hud.GetType();
            if (path.Contains('.'))
            {
                MemberInfo member = Resolve(path.Substring(0, path.LastIndexOf('.')), out owner, out type);
                // With no member, the path stopped at an object or component, which is used as it
                // is, or at a type name. In the type case owner is null, so only a static method
                // can be called.
                if (member != null)
                {
                    owner = Value(owner, member);
                    type = owner.GetType();
                }
            }
            string name = path.Substring(path.LastIndexOf('.') + 1);
            // Overloads are told apart only by argument count. Among those with the same count,
            // the first one that reflection lists is taken.
            MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == words.Length - 1)
                ?? throw new ArgumentException("no method " + name);
            method.Invoke(owner, method.GetParameters().Select((p, i) => Parse(words[i + 1], p.ParameterType)).ToArray());
        }
    }

    // A path starts with a scene object's name (inactive ones too) or a type's name, then components' type names
    // and members. Hands back the last member and what holds it (null for a static member).
    static MemberInfo Resolve(string path, out object owner, out Type type)
    {
        string[] names = path.Split('.');
        // Among objects with the same name, the one created first wins. Inactive objects count
        // too. An object name is tried before a type name.
        owner = EngineLoop.objects.FirstOrDefault(g => g.name == names[0]);
        // When no object has that name, a type with that simple name in the game's assembly is
        // used, and owner stays null.
        type = owner?.GetType() ?? typeof(HUDMenuEventListner).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0])
            ?? throw new ArgumentException("no object or type " + names[0]);
        MemberInfo member = null;
        for (int i = 1; i < names.Length; i++)
        {
            // Each member passed over is read to become the next owner. A null value there makes
            // the next GetType throw.
            if (member != null)
            {
                owner = Value(owner, member);
                type = owner.GetType();
            }
            // A component type name is tried before a member name, but only while the owner is a
            // GameObject. For example, in Car.Rigidbody.isKinematic, Car is the object, Rigidbody
            // its component, and isKinematic is returned with the Rigidbody as owner.
            Component component = (owner as GameObject)?.components.FirstOrDefault(c => c.GetType().Name == names[i]);
            if (component != null)
            {
                owner = component;
                type = component.GetType();
                member = null;
                continue;
            }
            // Only the first member with this name is taken. Value reads only fields and
            // properties.
            member = type.GetMember(names[i], Members).FirstOrDefault() ?? throw new ArgumentException("no member " + names[i]);
        }
        return member;
    }

    static object Value(object owner, MemberInfo member)
    {
        return member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
    }

    // Numbers, true/false, enum names, and x,y,z for a vector.
    static object Parse(string text, Type type)
    {
        if (type.IsEnum)
        {
            // Enum.Parse accepts a case-sensitive member name or its number, so GAMEPLAY and 0
            // give the same GameState.
            return Enum.Parse(type, text);
        }
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // The text is split on commas, with a dot as the decimal point. For example, 1,0.5,2
            // gives (1, 0.5, 2). A Vector2 uses the first two numbers, and too few numbers make
            // the index throw.
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return type == typeof(Vector2) ? new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        }
        // Every other type goes through Convert.ChangeType: numbers in the invariant culture, true
        // or false for bool, and strings as they are.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

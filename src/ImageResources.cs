using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[DebuggerNonUserCode]
sealed class ImageResources
{
    static ResourceManager resourceMan;

    static CultureInfo resourceCulture;

    internal ImageResources()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (ReferenceEquals(resourceMan, null))
        {
            ResourceManager resourceManager = new ResourceManager(StringResolver.ResolveString(1755077682), typeof(ImageResources).Assembly);
            resourceMan = resourceManager;
        }
        return resourceMan;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static Bitmap Bitmap01()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077867), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap02()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077863), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap03()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077885), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap04()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077835), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap05()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077851), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap06()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077841), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap07()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077795), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap08()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077822), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap09()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077775), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap10()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077995), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap11()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078002), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap12()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077967), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap13()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077976), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap14()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077928), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap15()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077924), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap16()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077940), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap17()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077891), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap18()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755077906), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap19()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078126), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap20()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078117), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap21()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078135), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap22()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078083), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap23()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078105), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap24()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078101), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap25()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078079), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap26()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078025), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap27()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078042), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap28()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078250), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap29()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078247), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap30()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078258), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap31()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078223), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap32()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078227), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap33()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078188), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap34()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078203), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap35()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078196), resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap Bitmap36()
    {
        object @object = GetResourceManager().GetObject(StringResolver.ResolveString(1755078171), resourceCulture);
        return (Bitmap)@object;
    }
}

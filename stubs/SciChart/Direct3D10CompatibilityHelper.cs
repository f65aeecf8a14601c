// Stand-in for the SciChart charting library's DirectX check: the stand-in has no DirectX
// renderer, so every flag reads false.
namespace SciChart.Drawing.DirectX.Context.D3D10
{
    public static class Direct3D10CompatibilityHelper
    {
        public static bool HasDirectX10CapableGpu { get { return false; } }

        public static bool HasDirectX10RuntimeInstalled { get { return false; } }

        public static bool IsSupportedOperatingSystem { get { return false; } }

        public static bool SupportsDirectX10 { get { return false; } }
    }
}

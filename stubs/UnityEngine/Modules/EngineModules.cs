// Stand-in for Unity's engine modules: hooks input, physics contacts and resets into the core loop.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class EngineModules
    {
#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Init()
        {
            EngineLoop.FrameStart += Input.FrameStart;
            EngineLoop.FixedStepEnd += Physics.Step;
            EngineLoop.FrameEnd += Input.FrameEnd;
            EngineHost.Resetting += () =>
            {
                Input.Reset();
                Physics.Reset();
                Screen.Reset();
                RenderTexture.active = null;
            };
        }
    }
}

// Stand-in for Unity's Standard Assets image effects: nothing of them is called; GameEnd.cs and
// MainCanvas.cs only name the namespace, so it is compiled into the game's own assembly.
namespace UnityStandardAssets.ImageEffects { }

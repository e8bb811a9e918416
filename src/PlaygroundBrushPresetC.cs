/*
 * Holds one brush preset's settings as public component fields, with defaults for name, scale,
 * distance and spacing.
 */
using UnityEngine;
using ParticlePlayground;

public class PlaygroundBrushPresetC : MonoBehaviour
{
    public string presetName = "Brush";
    public Texture2D texture;
    public float scale = 1;
    public float distance = 10000;
    public float spacing = 0.1f;
    public BRUSHDETAILC detail;
    public bool exceedMaxStopsPaint;
}

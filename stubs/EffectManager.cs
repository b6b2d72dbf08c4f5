// Stand-in for the TextFx text effects: EffectManager keeps its text, the colours its actions
// are given and whether an animation plays; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    readonly List<LetterAnimation> animations = new List<LetterAnimation> { new LetterAnimation() };
    public string Text { get; set; } = "";
    public int playing = -1;

    public void SetText(string text, bool forceUpdate) => Text = text;
    public LetterAnimation GetAnimation(int index) => animations[index];
    public void PrepareAnimationData() { }
    public void PlayAnimation(int index) => playing = index;
    public void ResetAnimation() => playing = -1;
}

public class LetterAnimation
{
    readonly List<LetterAction> actions = new List<LetterAction> { new LetterAction() };
    public LetterAction GetAction(int index) => actions[index];
}

public class LetterAction
{
    public ActionColorProgression m_start_colour = new ActionColorProgression();
    public ActionColorProgression m_end_colour = new ActionColorProgression();
}

public class ActionColorProgression
{
    public Color value;
    public void SetConstant(Color colour) => value = colour;
}

/*
 * Edits a position, rotation and scale through nine text inputs: Set fills the inputs and stored
 * vectors, and submitting any input re-reads all nine, stores the result and raises the event.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 变换输入: position, rotation and scale in nine UIInputs (children PosX ... ScaZ); OnValueChangeEvent is
/// raised when the user enters a value in any of them.
/// </summary>
public class TransformInput : MonoBehaviour
{
    static readonly string[] INPUTS = { "PosX", "PosY", "PosZ", "RotX", "RotY", "RotZ", "ScaX", "ScaY", "ScaZ" };
    public Vector3 posV;
    public Vector3 rotV;
    public Vector3 scaV;
    public UnityEvent OnValueChangeEvent = new UnityEvent();
    UIInput[] inputs;

    void Awake()
    {
        inputs = new UIInput[INPUTS.Length];
        for (int i = 0; i < INPUTS.Length; i++)
        {
            // Children must be named as in INPUTS, whose order (position, rotation, scale; x, y, z
            // each) indexes values in Set and Submit.
            inputs[i] = transform.Find(INPUTS[i]).GetComponent<UIInput>();
            EventDelegate.Add(inputs[i].onSubmit, Submit);
        }
    }

    public void Set(Vector3 position, Vector3 eulerAngles, Vector3 scale)
    {
        posV = position;
        rotV = eulerAngles;
        scaV = scale;
        float[] values = { posV.x, posV.y, posV.z, rotV.x, rotV.y, rotV.z, scaV.x, scaV.y, scaV.z };
        for (int i = 0; i < inputs.Length; i++)
        {
            // Invariant culture writes the dot separator that Submit parses.
            inputs[i].value = values[i].ToString(CultureInfo.InvariantCulture);
        }
    }

    void Submit()
    {
        float[] values = { posV.x, posV.y, posV.z, rotV.x, rotV.y, rotV.z, scaV.x, scaV.y, scaV.z };
        for (int i = 0; i < inputs.Length; i++)
        {
            float number;
            // Text that doesn't parse, such as "abc", keeps that field's stored number, which Set
            // then writes back into the input.
            if (float.TryParse(inputs[i].value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                values[i] = number;
            }
        }
        Set(new Vector3(values[0], values[1], values[2]), new Vector3(values[3], values[4], values[5]), new Vector3(values[6], values[7], values[8]));
        OnValueChangeEvent.Invoke();
    }
}

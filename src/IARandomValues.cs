/*
 * Holds one randomly rolled appearance for the rival character. GenerateRandomValues fills
 * fourteen integer indices, and read-only properties expose them. Every value stays 0 until that
 * call, and a later call replaces the whole set.
 */
using CharacterCreationManager;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.TextCore;

public class IARandomValues : MonoBehaviour
{
    public static IARandomValues Instance;

    private int skinTone;
    private int hair;
    private int eyes;
    private int eyebrown;
    private int clothTop;
    private int clothBottom;
    private int foot;
    private int accessories;

    private int hairColor;
    private int clothTopColor;
    private int clothBottomColor;
    private int footColor;
    private int capeColor;
    private int glassesColor;

    public int SkinTone { get { return skinTone; } }
    public int Hair { get { return hair; } }
    public int Eyes { get { return eyes; } }
    public int Eyebrown { get { return eyebrown; } }
    public int ClothTop { get { return clothTop; } }
    public int ClothBottom { get { return clothBottom; } }
    public int Foot { get { return foot; } }
    public int Accessories { get { return accessories; } }
    public int HairColor { get { return hairColor; } }
    public int ClothTopColor { get { return clothTopColor; } }
    public int ClothBottomColor { get { return clothBottomColor; } }
    public int FootColor { get { return footColor; } }
    public int CapeColor { get { return capeColor; } }
    public int GlassesColor { get { return glassesColor; } }

    private void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its GameObject,
        // so the rolled values live on the first.
        if (Instance == null)
        {
            Instance = this;
            return;
        }

        Destroy(gameObject);
    }

    public void GenerateRandomValues()
    {
        SetRandomValues();
    }

    private void SetRandomValues()
    {
        // Integer Range excludes the upper bound, so each value is an index from 0 to max minus
        // one: skin tone 0 to 3, hair 0 to 16, accessories 0 or 1. Each field is rolled on its
        // own, so any combination can occur.
        skinTone = UnityEngine.Random.Range(0,4);
        hair = UnityEngine.Random.Range(0, 17);
        eyes = UnityEngine.Random.Range(0, 8);
        eyebrown = UnityEngine.Random.Range(0, 4);
        clothTop = UnityEngine.Random.Range(0, 5);
        clothBottom = UnityEngine.Random.Range(0, 4);
        foot = UnityEngine.Random.Range(0, 6);
        accessories = UnityEngine.Random.Range(0, 2);
        hairColor = UnityEngine.Random.Range(0, 4);
        clothTopColor = UnityEngine.Random.Range(0, 7);
        clothBottomColor = UnityEngine.Random.Range(0, 7);
        footColor = UnityEngine.Random.Range(0, 3);
        capeColor = UnityEngine.Random.Range(0, 7);
        glassesColor = UnityEngine.Random.Range(0, 7);
    }
}

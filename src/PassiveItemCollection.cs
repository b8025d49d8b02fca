/*
 * Builds passive gems from a private enum and draws one at random, each of the enum's 27 values
 * equally likely, with a fresh instance per call.
 */
using UnityEngine;

public static class PassiveItemCollection
{
    /// <summary>
    /// Member order sets the integer each gem gets in the random draw, separate from its
    /// spriteIndex; Amethyst is value 12 here but uses sprite 11.
    /// </summary>
    private enum passiveitems
    {
        CrystalizedFury,FocusedAnger,LivingVigor,HandOfGod, DivineHalo,
        Citrine,Idocrase,Heliodor,Sphalerit, FireAgate,Rhodolite,Umbalite,
        Amethyst,Alexandrite,Charoite,Lepidolite, Apatite,Aquamarine,Moonstone,Dioptase,
        Chrysoprase,Demantoid,Tanzanite, Jasper,Cymophane,Andalusite,Morganite
    }

    /// <summary>
    /// Each call returns a new object, so two draws of the same gem are separate instances; the
    /// null default is reached only for integers outside the enum.
    /// </summary>
    private static PassiveItem GetItem(passiveitems p)
    {
        switch (p)
        {
            case passiveitems.CrystalizedFury:
                return new CrystalizedFury();
            case passiveitems.FocusedAnger:
                return new FocusedAnger();
            case passiveitems.LivingVigor:
                return new LivingVigor();
            case passiveitems.HandOfGod:
                return new HandOfGod();
            case passiveitems.DivineHalo:
                return new DivineHalo();
            case passiveitems.Citrine:
                return new Citrine();
            case passiveitems.Idocrase:
                return new Idocrase();
            case passiveitems.Heliodor:
                return new Heliodor();
            case passiveitems.Sphalerit:
                return new Sphalerit();
            case passiveitems.FireAgate:
                return new FireAgate();
            case passiveitems.Rhodolite:
                return new Rhodolite();
            case passiveitems.Umbalite:
                return new Umbalite();
            case passiveitems.Amethyst:
                return new Amethyst();
            case passiveitems.Alexandrite:
                return new Alexandrite();
            case passiveitems.Charoite:
                return new Charoite();
            case passiveitems.Lepidolite:
                return new Lepidolite();
            case passiveitems.Apatite:
                return new Apatite();
            case passiveitems.Aquamarine:
                return new Aquamarine();
            case passiveitems.Moonstone:
                return new Moonstone();
            case passiveitems.Dioptase:
                return new Dioptase();
            case passiveitems.Chrysoprase:
                return new Chrysoprase();
            case passiveitems.Demantoid:
                return new Demantoid();
            case passiveitems.Tanzanite:
                return new Tanzanite();
            case passiveitems.Jasper:
                return new Jasper();
            case passiveitems.Cymophane:
                return new Cymophane();
            case passiveitems.Andalusite:
                return new Andalusite();
            case passiveitems.Morganite:
                return new Morganite();
            default:
                return null;
        }
    }

    public static PassiveItem GetRandomItem()
    {
        // The enum length of 27 makes Range(0, 27) yield 0 to 26, one per case; a new enum member
        // without a case above would make the draw return null.
        return GetItem((passiveitems)Random.Range(0, System.Enum.GetValues(typeof(passiveitems)).Length));
    }
}

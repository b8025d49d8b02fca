/*
 * Maps each element to the projectile component type that enemies add to their shots, to a rune
 * sprite path, and to the integer index fed to the rune's animator.
 */
using UnityEngine;

public static class ElementalTypes {
    public enum elements { fire, earth, air, water, lightning, arcana };

    public static System.Type GetProjectileType(elements e) {
        switch (e) {
            case elements.fire:
                return typeof(FireProjectile);
            case elements.earth:
                return typeof(EarthProjectile);
            case elements.air:
                return typeof(AirProjectile);
            case elements.water:
                return typeof(WaterProjectile);
            case elements.lightning:
                return typeof(LightningProjectile);
            default:
                // arcana has no case and falls through to here, so it gets the plain Projectile
                // component.
                return typeof(Projectile);
        }
    }

    public static string GetRuneSpritePath(elements e) {
        switch (e) {
            case elements.fire:
                return "Sprites/fire_runa";
            case elements.earth:
                return "Sprites/earth_runa";
            case elements.air:
                return "Sprites/air_runa";
            case elements.water:
                return "Sprites/water_runa";
            case elements.lightning:
                return "Sprites/blesk_runa";
            case elements.arcana:
                return "Sprites/totem_runa";
            default:
                // Reached only for values outside the enum; every named element has its own case.
                return "Sprites/air_runa";
        }
    }

    /// <summary>
    /// Used for the animator's elementalType parameter in RuneSpawn; the numbers do not follow the
    /// enum order (air is 0, fire is 1), so reordering the enum does not change them.
    /// </summary>
    public static int GetRuneType(elements e) {
        switch (e) {
            case elements.fire:
                return 1;
            case elements.earth:
                return 2;
            case elements.air:
                return 0;
            case elements.water:
                return 4;
            case elements.lightning:
                return 3;
            case elements.arcana:
                return 5;
            default:
                return 0;
        }
    }
}

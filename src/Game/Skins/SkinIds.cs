namespace Game.Skins
{
    /// <summary>
    /// Character skins. The saved codes are set by CharacterSkinManager's index tables, not by
    /// these values.
    /// </summary>
    public enum CharacterSkinId
    {
        DEFAULT = 0,

        // Halloween.
        BEETLEJUICE,
        CLOWN,
        DEVIL,
        DRACULA,
        EXECUTIONER,
        FRANKENSTEIN,
        FREDDY,
        GHOST,
        JACK,
        JAPAN_GIRL,
        JASON,
        KITTY,
        LECTOR,
        MEXICO,
        POOR,
        SCARECROW,
        SCREAM,
        SKELETON,
        WITCH,
        ZOMBIE,

        // Christmas.
        BABA_YAGA,
        BEAR,
        CHINESE,
        CHRISTMAS_ANGEL,
        CHRISTMAS_ELF,
        CHRISTMAS_TREE,
        COWBOY,
        DEER,
        FAIRY_WINX,
        FATHER_FROST,
        FINN_THE_HUMAN,
        FOX,
        GNOME,
        JACK_SPARROW,
        KUNG_FU_PANDA,
        MINION,
        MONKEY,
        MUSKETEER,
        NARUTO,
        NINJA_TURTLE,
        RABBIT,
        ROBIN_HOOD,
        SAILOR_MOON,
        SANTA_CLAUS,
        SNOW_MAIDEN,
        SNOW_WHITE,
        SNOWFLAKE,
        SNOWMAN,
        SOUTH_PARK,
        SPIDERMAN,
        SQUIRREL,
        STORM_TROOPER,
        TELETUBBY_PO,
        TRANSFORMER,
        UNICORN
    }

    /// <summary>
    /// Skins of the lifted item. Undefined is the value before any skin is chosen; the saved
    /// indices are set by ItemSkinManager's tables.
    /// </summary>
    public enum ItemSkinId
    {
        Undefined = 0,
        DEFAULT,
        DUMBBELL1,
        DUMBBELL2,
        DUMBBELL3,
        DUMBBELL4,
        BALOONS,
        WATERMELONS,
        BAGS,
        PROTEIN,
        WEIGHT10,
        WEIGHT50,
        WEIGHT100,
        BOTTLES,
        BARBELL1,
        BARBELL2,
        BARBELL3,
        MUTTON,
        PENGUINS,
        TOR_BARBELL,
        LAMA,
        GIFTS,
        CATS,
        BOAT,
        ANCHOR,
        POMPONS,
        CAR,
        DOLPHIN,
        ICE,
        UFO,
        PLANET
    }

    /// <summary>
    /// Backdrops; the value is the index saved in the profile.
    /// </summary>
    public enum BackgroundSkinId
    {
        DEFAULT = 0,
        HALLOWEEN = 1,
        CHRISTMAS = 2
    }
}

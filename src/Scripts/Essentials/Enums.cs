/*
 * Declares enums without explicit values, so each member's number is its position counted from 0.
 * Inserting or reordering members shifts every later number wherever these types are turned into
 * integers.
 */
using UnityEngine;

/**
 * All enums define here.
 * 
 */
 
public enum PRODUCT_TYPE
{
    // Jewellery products
    RING_1,
    RING_2,
    RING_3,
    RING_4,
    NECKLACE_1,
    NECKLACE_2,
    NECKLACE_3,
    NECKLACE_4,
    CROWN_1,
    CROWN_2,
    CROWN_3,
    CROWN_4,
    BROOCH_1,
    BROOCH_2,
    BROOCH_3,
    BROOCH_4,
    EARRINGS_1,
    EARRINGS_2,
    EARRINGS_3,
    EARRINGS_4,
    // Shoes
    SHOE_1,
    SHOE_2,
    SHOE_3,
    SHOE_4,
    // Second jewellery
    RING_B_1,
    RING_B_2,
    RING_B_3,
    RING_B_4,
    NECKLACE_B_1,
    NECKLACE_B_2,
    NECKLACE_B_3,
    NECKLACE_B_4,
    // Fans is semi-jewellery
    FAN_1,
    FAN_2,
    FAN_3,
    FAN_4,    
    // Instruments need harp, decorated harp
    HARP_1,
    HARP_2,
    HARP_3,
    HARP_4,
    HARP_5,
    // Scepter is semi-jewellery
    SCEPTRE_1,
    SCEPTRE_2,
    SCEPTRE_3,
    SCEPTRE_4,
    // Apples are semi-jewellery
    APPLE_1,
    APPLE_2,
    APPLE_3,
    APPLE_4,
}

public enum GEM_TYPE
{
    GEM_1A,
    GEM_1B,
    GEM_1C,
    GEM_2A,
    GEM_2B,
    GEM_2C,
    GEM_3A,
    GEM_3B,
    GEM_3C,
    GEM_4A,
    GEM_4B,
    GEM_4C,
    GEM_5A,
    GEM_5B,
    GEM_5C,
    GEM_6A,
    GEM_6B,
    GEM_6C,
    GEM_7A,
    GEM_7B,
    GEM_7C,
    GEM_8A,
    GEM_8B,
    GEM_8C,
    GEM_9A,
    GEM_9B,
    GEM_9C,
    GEM_10A,
    GEM_10B,
    GEM_10C,
    GEM_11A,
    GEM_11B,
    GEM_11C,    
    GEM_12A,
    GEM_12B,
    GEM_12C,
    /// <summary>
    /// The twelve gem triples take values 0 to 35, so NONE is 36 and sits after every real gem.
    /// </summary>
    NONE
}

public enum DRAGON_TYPE
{
    /// <summary>
    /// Three dragon kinds with four members each give values 0 to 11.
    /// </summary>
    DRAKE_1,
    DRAKE_2,
    DRAKE_3,
    DRAKE_4,
    ONYX_1,
    ONYX_2,
    ONYX_3,
    ONYX_4,
    HYDRA_1,
    HYDRA_2,
    HYDRA_3,
    HYDRA_4
}

public enum CHAPTER_DRAGON_ORDER
{
    FIRST,
    SECOND,
    THIRD
}

/// <summary>
/// Two enums: analytics provider codes, with NoAnalytics as zero, and store platforms.
/// </summary>
public enum Analytics {NoAnalytics = 0, Google = 0x10, Flurry = 0x11};

public enum Platform {Google = 0x29, Apple=0x2a, Amazon=0x2b};

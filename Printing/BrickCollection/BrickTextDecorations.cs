/*
 * Flag set of text decorations for bricks; Underline is the only bit defined, so values combine
 * with bitwise OR.
 */
using System;
namespace DevExpress.Xpf.Printing.BrickCollection {
    [Flags]
    internal enum BrickTextDecorations {
        None = 0,
        Underline = 0x01
    }
}

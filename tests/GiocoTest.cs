using System;
using System.Collections.Generic;
using System.Reflection;
using ixvator;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// Un solo Game alla volta.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GiocoTest
{
    [Fact]
    public void Avvio_mostra_il_menu_con_tutto_il_contenuto_caricato()
    {
        using Partita p = new Partita();

        Assert.Equal(0, p.game.momento);
        Assert.Equal(1366, p.game.GraphicsDevice.Viewport.Width);
        foreach (FieldInfo campo in typeof(Game1).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            object valore = campo.GetValue(p.game);
            if (valore is Oggetto oggetto) Assert.NotNull(oggetto.texture);
            if (valore is Oggetto[] oggetti) Assert.All(oggetti, o => Assert.NotNull(o.texture));
            if (campo.FieldType == typeof(SpriteFont)) Assert.NotNull(valore);
        }
    }
}

/*
 * Drives a real Game1 through Partita one frame at a time: keys are injected with Tieni and Premi,
 * the mouse is moved with Mouse.SetPosition, and results are read from Game1 fields by reflection
 * or from back-buffer pixels. Each test builds its own Partita in a using block, and Dispose
 * clears the held keys. Svolte, Volo and Fuga are shared helpers that advance frames until a
 * condition is reached. Parallel runs are turned off because only one Game may exist at a time.
 */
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

        // momento 0 is the menu. The loop goes through every instance field by reflection, so any
        // new Oggetto, Oggetto array or SpriteFont field must also be loaded at startup.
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

    [Fact]
    public void Menu_su_e_giu_cambiano_la_scelta_e_invio_la_apre()
    {
        using Partita p = new Partita();

        p.Premi(Keys.Down);
        // Down moves the choice to 5 and Up returns it to 1. One more Up reaches 5 again, and
        // Enter then sets momento to 5.
        Assert.Equal(5, p.game.scelta_m);
        p.Premi(Keys.Up);
        Assert.Equal(1, p.game.scelta_m);
        p.Premi(Keys.Up);
        p.Premi(Keys.Enter);
        Assert.Equal(5, p.game.momento);
    }

    [Fact]
    public void Istruzioni_destra_e_sinistra_cambiano_pagina_e_m_torna_al_menu()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Down);
        p.Premi(Keys.Enter);

        p.Premi(Keys.Right);
        Assert.Equal(2, p.game.scelta_ist);
        p.Premi(Keys.Left);
        Assert.Equal(1, p.game.scelta_ist);
        p.Premi(Keys.Right);
        // The page is 2 here, yet after M it reads 1, so leaving the instructions also resets the
        // page.
        p.Premi(Keys.M);
        Assert.Equal(0, p.game.momento);
        Assert.Equal(1, p.game.scelta_ist);
    }

    // dove chi cambia tratto del percorso, frame dopo frame finché è vivo
    static List<Point> Svolte(Partita p, Nemico chi)
    {
        List<Point> svolte = new List<Point>();
        // The 2000-frame cap keeps the loop from hanging if the enemy never dies.
        for (int tratto = chi.pos, i = 0; chi.vivo && i < 2000; i++)
        {
            p.Frame();
            // The position is recorded on the frame where pos changes, so each point is where a
            // new segment starts.
            if (chi.pos != tratto) svolte.Add(chi.rectangle.Location);
            tratto = chi.pos;
        }
        return svolte;
    }

    [Fact]
    public void Gioco_il_tempo_scorre_la_torretta_mira_e_i_nemici_fanno_il_percorso()
    {
        using Partita p = new Partita();
        Mouse.SetPosition(200, 400);
        p.Premi(Keys.Enter);

        Assert.Equal(1, p.game.momento);
        Assert.True(p.game.secondi > 0);
        // The expected angle runs from (683, 30) to the cursor at (200, 400): atan2(370, -483).
        Assert.Equal((float)Math.Atan2(400 - 30, 200 - 683), p.Campo<Oggetto>("torretta").rotation, 4);
        Nemico nemico = p.nemici[0];
        // The last point, (298, -64), is the exit at the top. After it the enemy is dead and vite
        // has dropped to 99.
        Assert.Equal(new[] { new Point(350, 518), new Point(850, 518), new Point(850, 198), new Point(298, 198), new Point(298, -64) }, Svolte(p, nemico));
        Assert.False(nemico.vivo);
        Assert.Equal(99, p.game.vite);
    }

    // fa volare lo sparo finché non finisce
    static void Volo(Partita p)
    {
        // The 100-frame cap stops the loop if the shot never ends.
        for (int i = 0; p.shut.alive && i < 100; i++) p.Frame();
    }

    [Fact]
    public void Sparo_colpisce_il_nemico_e_il_colpo_sull_ultima_vita_lo_uccide()
    {
        using Partita p = new Partita();
        Mouse.SetPosition(683, 500);
        p.Premi(Keys.Enter);
        Nemico nemico = p.nemici[0];
        // The enemy is placed on the vertical line between the turret and the cursor (683, 500),
        // so a downward shot meets it.
        nemico.rectangle.Location = new Point(683, 300);

        // Space is held through a single frame and then released, so exactly one shot is fired.
        p.Tieni(Keys.Space);
        p.Frame();
        Assert.True(p.shut.alive);
        p.Tieni();
        Volo(p);
        Assert.InRange(p.shut.position.Y, 200, 300);
        Assert.True(nemico.vivo);
        Assert.Equal(2, nemico.vita); // i primi dieci nemici hanno 3 vite
        // A non-lethal hit is worth 20 points. The killing hit adds 120 more, giving the 140
        // checked below.
        Assert.Equal(20, p.game.score);
        Assert.Equal(0, p.game.morti);

        nemico.vita = 1;
        p.Premi(Keys.Space);
        Volo(p);
        Assert.False(nemico.vivo);
        Assert.Equal(140, p.game.score);
        Assert.Equal(1, p.game.morti);
        // Element 43 of exp takes a 100 by 100 rectangle at the dead enemy's position.
        Assert.Equal(new Rectangle(nemico.rectangle.X, nemico.rectangle.Y, 100, 100), p.game.exp[43].rectangle);
    }

    [Fact]
    public void Sparo_col_clic_finisce_al_mirino_o_al_bordo()
    {
        using Partita p = new Partita();
        Mouse.SetPosition(300, 600);
        p.Premi(Keys.Enter);

        // The click goes through the X server, not through the Mouse API, so left-button state is
        // set with xdotool.
        p.Mouse_sinistro(true);
        p.Frame();
        p.Mouse_sinistro(false);
        Assert.True(p.shut.alive);
        Volo(p);
        // The shot stops within 60 pixels of the cursor rather than exactly on it.
        Assert.InRange(Vector2.Distance(p.shut.position, new Vector2(300, 600)), 0, 60);

        p.shut.alive = true;
        p.shut.position = new Vector2(683, 740);
        // The shot points straight down from y 740, so one frame carries it past the 768 edge,
        // where it dies.
        p.shut.rotation = MathHelper.PiOver2;
        p.Frame();
        Assert.False(p.shut.alive);
        Assert.True(p.shut.position.Y >= 768);
    }

    [Fact]
    public void Aiutante_con_1500_punti_fa_il_percorso_al_contrario_e_toglie_i_nemici_che_tocca()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Enter);
        p.game.score = 1499;
        p.Premi(Keys.H);
        // With 1499 points, H changes nothing.
        Assert.False(p.pacman.vivo);
        Assert.Equal(1499, p.game.score);

        // Every enemy is moved 20000 pixels down, so only enemy 0, placed near the helper's start
        // (300, -74), can be touched.
        foreach (Nemico n in p.nemici) n.rectangle.Y += 20000;
        Nemico nemico = p.nemici[0];
        nemico.rectangle.Location = new Point(300, -60);
        p.game.score = 1500;
        p.Premi(Keys.H);
        Assert.True(p.pacman.vivo);
        Assert.Equal(0, p.game.score);
        Assert.False(nemico.vivo);
        // An enemy removed by the helper does not count in morti, and the 1500 points are spent
        // entirely.
        Assert.Equal(0, p.game.morti);
        // The turning points follow the enemies' path in reverse, ending back at the start (300,
        // -74).
        Assert.Equal(new[] { new Point(300, 182), new Point(826, 182), new Point(826, 522), new Point(334, 522), new Point(300, -74) }, Svolte(p, p.pacman));
        Assert.Equal(5, p.pacman.vita);
    }

    [Fact]
    public void Aiutante_al_quinto_contatto_torna_alla_partenza()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Enter);
        p.pacman.vivo = true;
        p.pacman.vita = 1;
        p.pacman.pos = 1;
        // The helper is placed on segment 1 with one life left, eight pixels above enemy 0.
        p.pacman.rectangle.Location = new Point(500, 182);
        p.nemici[0].rectangle.Location = new Point(500, 190);

        p.Frame();
        Assert.False(p.nemici[0].vivo);
        Assert.False(p.pacman.vivo);
        Assert.Equal(0, p.pacman.pos);
        Assert.Equal(5, p.pacman.vita);
        // On its last contact the helper is reset: pos 0, 5 lives, and the start location.
        Assert.Equal(new Point(300, -74), p.pacman.rectangle.Location);
    }

    [Fact]
    public void Bomba_con_10000_punti_distrugge_i_nemici_sullo_schermo()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Enter);
        // Enemies at y 100 and 700 are inside the 768-pixel-high screen; enemy 2 keeps its
        // starting position below it.
        p.nemici[0].rectangle.Y = 100;
        p.nemici[1].rectangle.Y = 700;
        p.game.score = 9999;
        p.Premi(Keys.B);
        Assert.Equal(9999, p.game.score);
        Assert.True(p.nemici[0].vivo);

        p.game.score = 10000;
        p.Premi(Keys.B);
        Assert.Equal(0, p.game.score);
        Assert.False(p.nemici[0].vivo);
        Assert.False(p.nemici[1].vivo);
        Assert.True(p.nemici[2].vivo); // ancora sotto lo schermo
        // Enemies destroyed by the bomb count in morti, unlike those removed by the helper.
        Assert.Equal(2, p.game.morti);
    }

    [Fact]
    public void Pausa_ferma_tempo_e_nemici_e_scrive_pausa()
    {
        using Partita p = new Partita();
        Mouse.SetPosition(100, 700);
        p.Premi(Keys.Enter);
        // The text area starts at the screen centre (683, 384). The cursor at (100, 700) lies
        // outside it.
        Rectangle scritta = new Rectangle(683, 384, 160, 60);
        Assert.DoesNotContain(Color.WhiteSmoke, p.Pixel(scritta));

        p.Premi(Keys.P);
        Assert.Equal(2, p.game.momento);
        double secondi = p.game.secondi;
        int y = p.nemici[0].rectangle.Y;
        // Three paused frames must leave both the clock and enemy 0 unchanged.
        p.Frame(3);
        Assert.Equal(secondi, p.game.secondi);
        Assert.Equal(y, p.nemici[0].rectangle.Y);
        Assert.Contains(Color.WhiteSmoke, p.Pixel(scritta));

        p.Premi(Keys.P);
        Assert.Equal(1, p.game.momento);
        Assert.True(p.game.secondi > secondi);
    }

    // il nemico 0 esce dall'alto al prossimo frame
    static void Fuga(Partita p)
    {
        // Segment 4 placed at (298, -64) is the exit point recorded by Svolte, so the next frame
        // counts an escape.
        p.nemici[0].pos = 4;
        p.nemici[0].rectangle.Location = new Point(298, -64);
        p.Frame();
    }

    [Fact]
    public void Game_over_quando_le_vite_arrivano_a_zero()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Enter);
        p.game.vite = 1;

        Fuga(p);
        Assert.Equal(0, p.game.vite);
        Assert.Equal(3, p.game.momento);
    }

    [Fact]
    public void Vittoria_quando_tutti_i_nemici_sono_finiti_anche_se_le_vite_finiscono_nello_stesso_frame()
    {
        using Partita p = new Partita();
        p.Premi(Keys.Enter);
        // Only enemy 0 is left alive, so its escape ends the enemies and the lives in the same
        // frame. Victory (4) wins over game over (3).
        for (int i = 1; i < 150; i++) p.nemici[i].vivo = false;
        p.game.vite = 1;

        Fuga(p);
        Assert.Equal(0, p.game.vite);
        Assert.Equal(4, p.game.momento);
    }

    [Fact]
    public void Nemici_colorati_secondo_le_vite_rimaste()
    {
        using Partita p = new Partita();
        Mouse.SetPosition(1300, 700);
        p.Premi(Keys.Enter);
        for (int vita = 0; vita <= 5; vita++)
        {
            Nemico nemico = p.nemici[vita];
            nemico.vita = vita;
            nemico.pos = 4;
            // Each enemy stands 100 pixels to the right of the previous one. The sampled pixel is
            // 32 pixels in and 30 pixels down.
            nemico.rectangle.Location = new Point(100 + 100 * vita, 400);
        }

        p.Frame();
        // The expected color for 0 lives is the background pixel sampled at y 600, so a dead enemy
        // is not drawn.
        Color[] colori = { p.Pixel(new Rectangle(132, 600, 1, 1))[0], Color.Red, Color.Orange, Color.Green, Color.White, Color.Black };
        for (int vita = 0; vita <= 5; vita++)
            Assert.Equal(colori[vita], p.Pixel(new Rectangle(132 + 100 * vita, 430, 1, 1))[0]);
    }

    [Fact]
    public void Immagine_si_disegna_coi_suoi_colori()
    {
        using Partita p = new Partita();
        // One frame is run so that shut's texture is ready to be reused.
        p.Frame();
        Texture2D texture = p.shut.texture;
        Color[] colori = new Color[texture.Width * texture.Height];
        texture.GetData(colori);

        SpriteBatch spriteBatch = new SpriteBatch(p.game.GraphicsDevice);
        spriteBatch.Begin();
        new Immagine(texture, 10, 20).Draw(spriteBatch);
        spriteBatch.End();
        // The pixels under the image must match the texture data exactly, with no tint.
        Assert.Equal(colori, p.Pixel(new Rectangle(10, 20, texture.Width, texture.Height)));
    }

    [Fact]
    public void Esc_chiude_il_gioco()
    {
        using Partita p = new Partita();
        bool chiuso = false;
        p.game.Exiting += (mittente, e) => chiuso = true;

        // Escape is held for a whole frame, and that frame must raise Exiting.
        p.Tieni(Keys.Escape);
        p.Frame();
        Assert.True(chiuso);
    }
}

/*
 * Tests cover the map, the simulator, playback, the emergency stop, the controller's tuning
 * sliders and maths, MedelFixare, Graph, and the serial frame reader. Form1's controls and
 * handlers are reached through reflection, and the simulator's t_Tick handler is called by hand so
 * thousands of steps run without waiting for its timer. NyaRegulatorn is used through static
 * members, and the Reglera test calls Reset before its checks and again before comparing with a
 * fresh start.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SerialKommunikationAgv.Tests
{
    public class KartaOchReglerTester
    {
        // Screen point (325, 75) of the map is world (2000, 1500) at the start zoom.
        static readonly MouseEventArgs klickPå2000_1500 = new MouseEventArgs(MouseButtons.Left, 1, 325, 75, 0);

        [Fact]
        public void Karta_KlickStyrAgvnDit_HjuletZoomarKringMarkören()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                MapView karta = Hjälp.Kontroll<MapView>(f, "mapView1");
                Hjälp.Öppna(f, agv.PcPort);
                // Clicking the map sets a goal at (2000, 1500). The position report that follows
                // must make the program send a 0x11 command. Its angle -32768 is -180 degrees on
                // the scale where 16384 is 90.
                Hjälp.Anropa(karta, "OnMouseClick", klickPå2000_1500);
                agv.Position(150, 150, -32768, 3);
                Assert.True(agv.Väntar(0x11));
                // While the port is open, the simulator must hold no goal of its own, so its
                // regleraTill stays null.
                Assert.Null(Hjälp.Fält<Vector2>(Hjälp.Fält<object>(f, "simulatorController"), "regleraTill"));

                Vector2 underMarkören = karta.ScreenToWorld(100, 80), hörn = karta.ScreenToWorld(0, 0);
                // One wheel notch up at (100, 80) must keep the world point under the cursor fixed
                // to two decimals. The top-left corner's world x must grow, so the view zooms
                // around the cursor.
                Hjälp.Anropa(karta, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 80, 120));
                Assert.Equal(underMarkören.x, karta.ScreenToWorld(100, 80).x, 2);
                Assert.Equal(underMarkören.y, karta.ScreenToWorld(100, 80).y, 2);
                Assert.True(karta.ScreenToWorld(0, 0).x > hörn.x);
            }
        }

        [Fact]
        public void Simulator_KörTillKlickadPunktOchFyllerGraferna_ÖppnadPortStopparDen()
        {
            using (Form1 f = Hjälp.NyttFönster())
            {
                AgvModel modell = Hjälp.Fält<AgvModel>(f, "agv");
                object simulator = Hjälp.Fält<object>(f, "simulatorController");
                Vector2 mål = new Vector2(2000, 1500);
                Hjälp.Anropa(Hjälp.Kontroll<MapView>(f, "mapView1"), "OnMouseClick", klickPå2000_1500);
                // t_Tick is called 6000 times directly. The AGV must end within 50 units of the
                // clicked goal.
                for (int i = 0; i < 6000; i++)
                    Hjälp.Anropa(simulator, "t_Tick", null, EventArgs.Empty);
                Assert.True((modell.position - mål).Length() < 50, "stannade vid " + modell.position.x + ", " + modell.position.y);

                // Each graph must hold exactly these series names in this order, starting with
                // graph1.
                string[][] serier = { new[] { "Önskad körriktning", "Nuvarande körriktning" }, new[] { "Önskad rotationshastighet", "Nuvarande rotationshastighet" },
                    new[] { "Önskad hastighet", "Nuvarande hastighet" }, new[] { "L", "R" }, new[] { "avstånd" } };
                for (int i = 0; i < 5; i++)
                    Assert.Equal(serier[i], Hjälp.Kontroll<Graph>(f, "graph" + (i + 1)).VisadData().Select(s => s.Key));

                // A second goal is clicked at (232, 142) and then the open button is pressed. The
                // simulator must stop, so after 1000 more ticks the AGV is still within 50 of the
                // first goal.
                Hjälp.Anropa(Hjälp.Kontroll<MapView>(f, "mapView1"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 232, 142, 0));
                Hjälp.Klicka(f, "openSerialButton");
                for (int i = 0; i < 1000; i++)
                    Hjälp.Anropa(simulator, "t_Tick", null, EventArgs.Empty);
                Assert.True((modell.position - mål).Length() < 50);
            }
        }

        [Fact]
        public void Uppspelning_VisarFörstaRamenOchRiktarAllaGrafer_OmkryssRensar()
        {
            using (Form1 f = Hjälp.NyttFönster())
            {
                MapView karta = Hjälp.Kontroll<MapView>(f, "mapView1");
                TrackBar spelare = Hjälp.Kontroll<TrackBar>(f, "trackBar1");
                CheckBox uppdatera = Hjälp.Kontroll<CheckBox>(f, "updatePositionCheckBox");
                Graph graph5 = Hjälp.Kontroll<Graph>(f, "graph5");
                // Waits until the map has stored at least three frames while the form runs.
                Assert.True(Hjälp.Pumpa(() => karta.GetNrOfFrames() >= 3));

                spelare.Value = 0;
                // Scrolling the player to 0 must pause live updates and set the map's view time to
                // the first stored frame's time. It must also end the graphs at that time, so data
                // added afterwards falls outside the shown span.
                Hjälp.Anropa(spelare, "OnScroll", EventArgs.Empty);
                Assert.False(uppdatera.Checked);
                object förstaRamen = Hjälp.Fält<IList>(karta, "previousframes")[0];
                Assert.Equal(Hjälp.Fält<DateTime>(förstaRamen, "time"), karta.GetViewTime());
                graph5.AddData("efter", 1);
                Assert.Empty(graph5.VisadData().Single(s => s.Key == "efter").Value);

                // Checking the box again must empty the graphs and leave the map with at most one
                // stored frame.
                uppdatera.Checked = true;
                Assert.Empty(graph5.VisadData());
                Assert.True(karta.GetNrOfFrames() <= 1);
            }
        }

        [Fact]
        public void Nödstopp_StopparMotorernaOchGlömmerMålet()
        {
            using (AgvSida agv = new AgvSida())
            using (Form1 f = Hjälp.NyttFönster())
            {
                AgvModel modell = Hjälp.Fält<AgvModel>(f, "agv");
                Hjälp.Öppna(f, agv.PcPort);
                Hjälp.Anropa(Hjälp.Kontroll<MapView>(f, "mapView1"), "OnMouseClick", klickPå2000_1500);
                // Stop after a goal click must send a 0 % stop and forget the goal. A later good
                // position report then brings no further command, leaving exactly one command in
                // all.
                Hjälp.Klicka(f, "stopButton");
                Assert.True(agv.Väntar(Protocoll.RunMotorsPercent(0, 0)));
                agv.Position(160, 150, -32768, 3);
                Assert.True(Hjälp.Pumpa(() => modell.position.x == 160));
                // The 200 ms pump gives a late command time to arrive before the count is checked.
                Hjälp.Pumpa(() => false, 200);
                Assert.Single(agv.Kommandon());
            }
        }

        [Fact]
        public void Regulatorreglage_StällerInRegulatorn()
        {
            using (Form1 f = Hjälp.NyttFönster())
            {
                Hjälp.Skrolla(Hjälp.Kontroll<TrackbarWithValue>(f, "kpRotTrack"), 35);
                Hjälp.Skrolla(Hjälp.Kontroll<TrackbarWithValue>(f, "kIRotTrack"), 7);
                Hjälp.Skrolla(Hjälp.Kontroll<TrackbarWithValue>(f, "kpFramTrack"), 12);
                Hjälp.Skrolla(Hjälp.Kontroll<TrackbarWithValue>(f, "kiFramTrack"), 1);
                TrackbarWithValue antal = Hjälp.Kontroll<TrackbarWithValue>(f, "antalMedelRotRegulatorTrack");
                Hjälp.Skrolla(antal, antal.Minimum);
                // Slider values are tenths: 35 gives 3.5, 7 gives 0.7, 12 gives 1.2 and 1 gives
                // 0.1.
                Assert.Equal(new[] { 3.5f, 0.7f, 1.2f, 0.1f }, new[] { NyaRegulatorn.rotRegulator.Kp, NyaRegulatorn.rotRegulator.Ki, NyaRegulatorn.framRegulator.Kp, NyaRegulatorn.framRegulator.Ki });
                // The averaging slider at its minimum must leave the rotation controller's
                // MedelFixare with a single slot.
                Assert.Equal(1, Hjälp.Fält<MedelFixare>(NyaRegulatorn.rotRegulator, "mf").oldData.Length);
                // Reglera must still run with a one-slot average.
                NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(0, 1000), 0, 0.01f);
            }
        }

        [Fact]
        public void Reglera_SvängerMotMåletTillVänster_StannarVidMålet_VinkelsprångBegränsas_ResetBörjarOm()
        {
            NyaRegulatorn.Reset();
            // This is kept as the output of a fresh start and compared again after Reset at the
            // end.
            Vector2 rakt = NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(1000, 0), 0, 1f);
            Vector2 u = NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(0, 1000), 0, 0.01f);
            // With a goal straight along +y and heading 0, the right wheel (y) must turn faster
            // than the left (x), which is a turn to the left.
            Assert.True(u.y > u.x, "höger hjul " + u.y + " ska gå fortare än vänster " + u.x);

            // A goal only 10 away counts as reached and must give a zero output.
            u = NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(10, 0), 0, 0.01f);
            Assert.Equal(0, u.Length());

            // A jump of 90 degrees after still steps counts as 5, averaged over 15 steps.
            NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(0, 1000), 90, 1f);
            // 5 / 15 ≈ 0.3333: the limited jump of 5, with the other 14 steps in the average
            // adding nothing.
            Assert.Equal(5f / 15, NyaRegulatorn.avgRotSpeed, 4);

            NyaRegulatorn.Reset();
            u = NyaRegulatorn.Reglera(new Vector2(0, 0), new Vector2(1000, 0), 0, 1f);
            // After Reset, the same first call must give exactly the first output again, so Reset
            // clears any carried state that affects it.
            Assert.Equal(new[] { rakt.x, rakt.y }, new[] { u.x, u.y });
        }

        [Fact]
        public void MedelFixare_MedelvärdetAvEnKonstantÄrKonstanten()
        {
            // For windows of 1 and 3, adding 1 twice as many times as the window length must
            // average to 1 within five decimals.
            foreach (int n in new[] { 1, 3 })
            {
                MedelFixare m = new MedelFixare(n);
                float medel = 0;
                for (int i = 0; i < 2 * n; i++)
                    medel = m.Add(1);
                Assert.Equal(1, medel, 5);
            }
        }

        [Fact]
        public void Graph_ShowTheTimeVisarDataFramTillTiden_ResetTömmer()
        {
            using (Graph g = new Graph())
            {
                g.AddData("a", 1);
                // The 20 ms sleeps put t strictly between the two samples, so ShowTheTime(t) keeps
                // only the value 1.
                System.Threading.Thread.Sleep(20);
                DateTime t = DateTime.Now;
                System.Threading.Thread.Sleep(20);
                g.AddData("a", 2);
                g.ShowTheTime(t);
                Assert.Equal(new[] { 1f }, g.VisadData().Single().Value.Select(p => p.Y));

                // Reset must drop both the series and the shown time, so new data added now is
                // visible again.
                g.Reset();
                Assert.Empty(g.VisadData());
                g.AddData("b", 3);
                Assert.Equal(new[] { 3f }, g.VisadData().Single().Value.Select(p => p.Y));
            }
        }

        [Fact]
        public void Läsaren_SynkarOmEfterSkräpNollängdOchOkändTyp_TarFleraRamarIEnLäsning()
        {
            using (AgvSida agv = new AgvSida())
            {
                AgvModel modell = new AgvModel();
                AgvControllerSerial styrning = new AgvControllerSerial(modell);
                styrning.OpenPort(agv.PcPort);
                // Junk is sent in sequence: an unknown type 99, a position frame with only two
                // data bytes, a zero-reflector report, then a stray 0x55 and a start byte with
                // length 0. The reader must resync after all of it.
                agv.Skicka((AgvToPc)99, 1, 2);
                agv.Skicka(AgvToPc.REPORTPOSITION, 1, 2);
                agv.Position(0, 0, 0, 0);
                Hjälp.Pumpa(() => false, 100);
                agv.SkickaRått(0x55, 0x03, 0x00);
                // The report is resent on every poll, so the check passes once the reader has
                // resynced, however many frames the junk consumed.
                Assert.True(Hjälp.Pumpa(() =>
                {
                    agv.Position(700, 300, 0, 3);
                    return modell.position.x == 700;
                }));
                // Two frames sent in one write must both be parsed; x must end at 900, the value
                // from the second frame.
                agv.SkickaRått(AgvSida.PositionsRam(800, 0, 0, 3).Concat(AgvSida.PositionsRam(900, 0, 0, 3)).ToArray());
                Assert.True(Hjälp.Pumpa(() => modell.position.x == 900));
                styrning.ClosePort();
            }
        }
    }
}

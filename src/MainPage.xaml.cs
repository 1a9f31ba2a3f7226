using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Visu1
{
    public partial class MainPage : UserControl
    {

        DispatcherTimer timerAnlage = new DispatcherTimer();
        DispatcherTimer timerTank = new DispatcherTimer();
        DispatcherTimer timerBecken = new DispatcherTimer();

        flanke flkpumpeHand = new flanke();
        flanke flkventilBecken1Hand = new flanke();
        flanke flkLSH003 = new flanke();
        flanke flkLSL004 = new flanke();
        flanke flkTest = new flanke();

        Color FARBE_EIN = Color.FromArgb(255, 0, 255, 0);             // grün
        Color FARBE_AUS = Colors.White;
        Color BUTTON_AKTIV = Color.FromArgb(255, 0, 255, 0);          // grün
        Color BUTTON_N_AKTIV = Color.FromArgb(255, 245, 245, 245);    // grau1
        Color GRENZE_OK = Color.FromArgb(255, 0, 255, 0);             // grün
        Color GRENZE_ALARM = Colors.Yellow;
        Color TANK_VOLL = Colors.Blue;
        Color TANK_LEER = Colors.White;

        /// <summary>
        /// Both levels use the inverted scale: 0.1 is full and 0.9 is empty. So the tank starts
        /// full and the basin starts empty.
        /// </summary>
        double fuellhoeheTank = 0.1;
        double fuellhoeheBecken = 0.9;

        bool pumpeHand = false;
        bool pumpeEin = false;
        bool ventilHand = false;
        bool ventilAuf = false;
        bool anlageEin = false;
        bool tankwagenEin = false;
        bool beckenSperre = false;

        /// <summary>
        /// These start values match the start levels: the tank is full (LSH001) and the basin is
        /// empty (LSL004).
        /// </summary>
        bool lsh001 = true;
        bool lsl002 = false;
        bool lsh003 = false;
        bool lsl004 = true;

        // Konstruktor
        public MainPage()
        {
            InitializeComponent();
            timerAnlage.Tick += new EventHandler(timerAnlage_Tick);
            // Every rate in this class is given per tick, so changing this interval changes all
            // fill and drain speeds.
            timerAnlage.Interval = new TimeSpan(0, 0, 0, 0, 500); // 500ms
        }

        // Haupt-Timer, der die Anlagensteuerung enthält
        void timerAnlage_Tick(object sender, EventArgs e)
        {

            // Grenzwerte für Tank und Becken auswerten
            grenzenTank();
            grenzenBecken();

            /*
             * Tankwagen nur einmal befüllen. Schalter wird ausgeschaltet.
             * 
             */
            if (lsh001)
            {
                // LSH001 means the tank is full, so the tanker switch drops after one fill.
                // Another fill needs a new click.
                tankwagenEin = false;
            }

            /*
             * Flanken-Steuerung einer Sperre.
             * Sperre auslösen, wenn LSH aktiv
             * Sperre aufheben, wenn LSL aktiv
             */
            // flankenauswertung
            if (flkLSH003.flankepos(lsh003))
            {
                beckenSperre = true;                // Pumpe aus
            }
            if (flkLSL004.flankepos(lsl004))
            {
                beckenSperre = false;               // Pumpe AN
            }

            /*
             * Anlage nur laufen lassen, wenn ein positiver Anlagenschalter betätigt ist, 
             * wenn der Tank genügend befüllt ist (tank nicht leer) und wenn das Becken nicht voll ist.
             */
            if (anlageEin)
            {
                // wenn Pumpe nicht HAND, und LSH003 OK, und LSL002 OK und das Becken nicht überläuft
                if (!pumpeHand && !lsh003 && !lsl002 && !beckenSperre)
                {
                    pumpeEin = true;
                }

                // wenn Ventil nicht in HAND und der Sensor auf dem Becken nicht voll ist
                if (!ventilHand && !lsl004)
                {
                    ventilAuf = true;
                }
            }
            else
            {
                // wenn Pumpe nicht in HAND
                if (!pumpeHand)
                {
                    pumpeEin = false;
                }

                // wenn Ventil nicht in HAND
                if (!ventilHand)
                {
                    ventilAuf = false;
                }
            }

            /*
             * Berechnung der Füllhöhe je nach Pumpe/ Ventil-Kombination.
             */
            if (pumpeEin && ventilAuf)          // Pumpe an und Ventil auf -> im Betrieb 
            {
                fuellenBecken();
                ablassenBecken();
                abpumpenTank();
            }
            else if (pumpeEin && !ventilAuf)    // Pumpe an und Ventil zu -> im Befüllung
            {
                fuellenBecken();
                abpumpenTank();
            }
            else if (!pumpeEin && ventilAuf)    // Pumpe zu und Ventil auf -> im Ablass
            {
                ablassenBecken();
            }
            else { }                            // Anlage steht


            // Befüllung des Tankwagen
            if (tankwagenEin)
            {
                befuellenTank();
            }

            // Visualisierung der Geräte: Buttons, Icons
            pumpeEinschalten(pumpeEin);
            ventilOeffnen(ventilAuf);

        }// Ende des Haupt-Timers

        /*
         * Grenzen für Tank anzeigen
         */
        void grenzenTank()
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();
            var brush3 = new SolidColorBrush();

            // Levels count from the top as the empty share, so a small value means a full vessel.
            // At 0.1 or below the tank is full, which sets the high switch LSH001.
            if (fuellhoeheTank <= 0.1)
            {
                brush1.Color = GRENZE_ALARM;
                lsh001 = true;                      // Alarm, wenn LSH noch nicht erfüllt ist.

                // Greys the refill button again once the tank is full, undoing the green set in
                // befuellenTankEin_Click.
                brush3.Color = BUTTON_N_AKTIV;
                befuellenTankEin.Background = brush3;
            }
            else
            {
                brush1.Color = GRENZE_OK;
                lsh001 = false;
            }
            this.LSH001_back.Fill = brush1;

            // At 0.9 or above the tank is empty. That sets LSL002, and the pump is forced off here
            // before the tick decides on it.
            if (fuellhoeheTank >= 0.9)
            {
                brush2.Color = GRENZE_ALARM;
                lsl002 = true;                      // Alarm, wenn LSL noch nicht erfüllt ist.
                this.pumpeEin = false;             // soll vllt. abgeschaltet werden.
            }
            else
            {
                brush2.Color = GRENZE_OK;
                lsl002 = false;
            }
            this.LSL002_back.Fill = brush2;
        }

        /*
         * Grenzen für Becken anzeigen
         */
        void grenzenBecken()
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            // Same inverted scale for the basin: 0.1 or below means full (LSH003), and the pump is
            // stopped at once.
            if (fuellhoeheBecken <= 0.1)
            {
                brush1.Color = GRENZE_ALARM;
                lsh003 = true;                      // Alarm, wenn LSH noch nicht erfüllt ist.
                this.pumpeEin = false;             // soll vllt. abgeschaltet werden.
            }
            else
            {
                brush1.Color = GRENZE_OK;
                lsh003 = false;
            }
            this.LSH003_back.Fill = brush1;

            // At 0.9 or above the basin is empty (LSL004), and the valve is closed so nothing more
            // drains.
            if (fuellhoeheBecken >= 0.9)
            {
                brush2.Color = GRENZE_ALARM;
                lsl004 = true;                      // Alarm, wenn LSL noch nicht erfüllt ist.
                this.ventilAuf = false;            // soll vllt. abgeschaltet werden.
            }
            else
            {
                brush2.Color = GRENZE_OK;
                lsl004 = false;
            }
            this.LSL004_back.Fill = brush2;

        }

        /*
         * Pumpe mit Tank verbinden, hebt die Füllhöhe des Tanks wenn LSH003/ Becken nicht aktiv.
         * Siehe Methode "timerAnlage_Tick"
         */
        void abpumpenTank()
        {
            // The same brush scheme is used for every vessel. Both stops sit at offset 1.0 on an
            // axis from y = 0 to y = level, so everything above the level is padded white and
            // everything below it is padded blue. For example, a level of 0.3 shows the top 30 %
            // white and the rest blue.
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            GradientStop myGradientStop1 = new GradientStop();
            GradientStop myGradientStop2 = new GradientStop();

            myGradientStop1.Color = TANK_LEER;
            myGradientStop1.Offset = 1.0;
            myGradientStop2.Color = TANK_VOLL;
            myGradientStop2.Offset = 1.0;

            // Pumping empties the tank, so the level value rises by 0.02 per tick. From full (0.1)
            // to empty (0.9) that takes 40 ticks, about 20 s at 500 ms.
            if (fuellhoeheTank < 0.9)
            {
                fuellhoeheTank = fuellhoeheTank + 0.02;
            }
            else
            {
                pumpeEin = false;
            }

            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, fuellhoeheTank);

            myLinearGradientBrush.GradientStops.Add(myGradientStop1);
            myLinearGradientBrush.GradientStops.Add(myGradientStop2);

            tank1.Fill = myLinearGradientBrush;
        }

        /*
         * Tankwagen mit Tank verbiden, senkt die Füllhöhe des Tankwagens wenn LSH001 aktiv.
         * Siehe Methode "timerAnlage_Tick"
         */
        void befuellenTank()
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            GradientStop myGradientStop1 = new GradientStop();
            GradientStop myGradientStop2 = new GradientStop();

            myGradientStop1.Color = TANK_LEER;
            myGradientStop1.Offset = 1.0;
            myGradientStop2.Color = TANK_VOLL;
            myGradientStop2.Offset = 1.0;

            // Refilling lowers the value by 0.025 per tick. From 0.9 down to 0.1 that takes 32
            // ticks, about 16 s.
            if (fuellhoeheTank > 0.1)
            {
                fuellhoeheTank -= 0.025;
            }
            else
            {
                pumpeEin = false;
            }

            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, fuellhoeheTank);

            myLinearGradientBrush.GradientStops.Add(myGradientStop1);
            myLinearGradientBrush.GradientStops.Add(myGradientStop2);

            tank1.Fill = myLinearGradientBrush;
        }

        /*
         * Befüllt das Becken. Siehe Methode "timerAnlage_Tick"
         */
        void fuellenBecken()
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            GradientStop myGradientStop1 = new GradientStop();
            GradientStop myGradientStop2 = new GradientStop();

            myGradientStop1.Color = TANK_LEER;
            myGradientStop1.Offset = 1.0;
            myGradientStop2.Color = TANK_VOLL;
            myGradientStop2.Offset = 1.0;

            // Filling the basin lowers its value by 0.05 per tick, so 0.9 to 0.1 takes 16 ticks,
            // about 8 s. With the valve also open the net change is −0.03 per tick.
            if (fuellhoeheBecken > 0.1)
            {
                fuellhoeheBecken = fuellhoeheBecken - 0.05;
            }
            else
            {
                pumpeEin = false;
            }

            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, fuellhoeheBecken);

            myLinearGradientBrush.GradientStops.Add(myGradientStop1);
            myLinearGradientBrush.GradientStops.Add(myGradientStop2);

            becken1.Fill = myLinearGradientBrush;
        }

        /* 
         * Becken wieder entleeren. Siehe Methode "timerAnlage_Tick"
         */
        void ablassenBecken()
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            GradientStop myGradientStop1 = new GradientStop();
            GradientStop myGradientStop2 = new GradientStop();

            myGradientStop1.Color = TANK_LEER;
            myGradientStop1.Offset = 1.0;
            myGradientStop2.Color = TANK_VOLL;
            myGradientStop2.Offset = 1.0;

            // Draining raises the basin value by 0.02 per tick, so 0.1 to 0.9 takes 40 ticks,
            // about 20 s.
            if (fuellhoeheBecken < 0.9)
            {
                fuellhoeheBecken = fuellhoeheBecken + 0.02;
            }
            else
            {
                ventilAuf = false;
            }

            myLinearGradientBrush.StartPoint = new Point(0, 0);
            myLinearGradientBrush.EndPoint = new Point(0, fuellhoeheBecken);

            myLinearGradientBrush.GradientStops.Add(myGradientStop1);
            myLinearGradientBrush.GradientStops.Add(myGradientStop2);

            becken1.Fill = myLinearGradientBrush;
        }

        /*
         * zeigt die Pumpenstatus an. pumpeEin = 1; pumpeEin = 0; 
         */
        void pumpeEinschalten(bool ein)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();
            var brush3 = new SolidColorBrush();

            // Sets the flag as well as the colours, so the manual buttons and the tick share this
            // single path to pumpeEin.
            if (ein)
            {
                brush2.Color = BUTTON_AKTIV;
                pmpFensterEin.Background = brush2;

                brush1.Color = BUTTON_N_AKTIV;
                pmpFensterAus.Background = brush1;

                brush3.Color = FARBE_EIN;
                pmpPoly.Fill = brush3;

                pumpeEin = true;
            }
            else
            {
                brush2.Color = BUTTON_N_AKTIV;
                pmpFensterEin.Background = brush2;

                brush1.Color = BUTTON_AKTIV;
                pmpFensterAus.Background = brush1;

                brush3.Color = FARBE_AUS;
                pmpPoly.Fill = brush3;

                pumpeEin = false;
            }
        }

        /*
         * zeigt den Ventilstatus an. ventilAuf = 1; ventilAuf = 0; 
         */
        void ventilOeffnen(bool auf)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();
            var brush3 = new SolidColorBrush();

            // Sets ventilAuf as well as the colours, the same way as pumpeEinschalten.
            if (auf)
            {
                brush2.Color = BUTTON_AKTIV;
                ventilBecken1FensterEin.Background = brush2;

                brush1.Color = BUTTON_N_AKTIV;
                ventilBecken1FensterAus.Background = brush1;

                brush3.Color = FARBE_EIN;
                ventilBecken1.Fill = brush3;

                ventilAuf = true;
            }
            else
            {
                brush2.Color = BUTTON_N_AKTIV;
                ventilBecken1FensterEin.Background = brush2;

                brush1.Color = BUTTON_AKTIV;
                ventilBecken1FensterAus.Background = brush1;

                brush3.Color = FARBE_AUS;
                ventilBecken1.Fill = brush3;

                ventilAuf = false;
            }
        }


        
        /* Öffnet Pumpenfenster.
         * Pumpenkreis also ventilBecken1_MouseLeftButtonDown
         */
        private void pmpKreis_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Pumpenfenster.Visibility = System.Windows.Visibility.Visible;
        }
        // Schließt Pumpenfenster
        private void pmpFensterSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Pumpenfenster.Visibility = System.Windows.Visibility.Collapsed;
        }
        // Öffnet Ventilfenster
        private void ventilBecken1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Ventilfenster.Visibility = System.Windows.Visibility.Visible;
        }
        // schließt Ventilfenster
        private void ventilBecken1FensterSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Ventilfenster.Visibility = System.Windows.Visibility.Collapsed;
        }
        // Pumpe Ein, und nur wenn Pumpe in HAND ist.
        private void pmpFensterEin_Click(object sender, RoutedEventArgs e)
        {
            // The Ein/Aus buttons have no effect unless the pump is in manual mode.
            if (pumpeHand)
            {
                pumpeEinschalten(true);
            }

        }
        // Pumpe Aus, und nur wenn Pumpe in HAND ist.
        private void pmpFensterAus_Click(object sender, RoutedEventArgs e)
        {
            if (pumpeHand)
            {
                pumpeEinschalten(false);
            }
        }
        // Ventil Auf, und nur wenn Ventil in HAND ist.
        private void ventilBecken1FensterEin_Click(object sender, RoutedEventArgs e)
        {
            // The Auf/Zu buttons have no effect unless the valve is in manual mode.
            if (ventilHand)
            {
                ventilOeffnen(true);
            }
        }
        // Ventil Zu, und nur wenn Ventil in HAND ist.
        private void ventilBecken1FensterAus_Click(object sender, RoutedEventArgs e)
        {
            if (ventilHand)
            {
                ventilOeffnen(false);
            }
        }
        // Pumpe in AUTO stellen
        private void pmpFensterAuto_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            // Back in automatic mode, the next tick decides the pump state from the plant switch
            // and the lock.
            pumpeHand = false;

            brush2.Color = BUTTON_N_AKTIV;
            pmpFensterHand.Background = brush2;

            brush1.Color = BUTTON_AKTIV;
            pmpFensterAuto.Background = brush1;

            pmpHand.Visibility = System.Windows.Visibility.Collapsed;
        }
        // Pumpe in HAND stellen
        private void pmpFensterHand_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            // Manual mode only stops the tick from switching the pump on. The level limits still
            // switch it off.
            pumpeHand = true;

            brush2.Color = BUTTON_AKTIV;
            pmpFensterHand.Background = brush2;

            brush1.Color = BUTTON_N_AKTIV;
            pmpFensterAuto.Background = brush1;

            pmpHand.Visibility = System.Windows.Visibility.Visible;
        }
        // Ventil/ Becken im AUTO stellen
        private void ventilBecken1FensterAuto_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();
            
            // Back in automatic mode, the next tick decides the valve state from the plant switch
            // and LSL004.
            ventilHand = false;

            brush2.Color = BUTTON_N_AKTIV;
            ventilBecken1FensterHand.Background = brush2;

            brush1.Color = BUTTON_AKTIV;
            ventilBecken1FensterAuto.Background = brush1;

            ventilBecken1Hand.Visibility = System.Windows.Visibility.Collapsed;
        }
        // Ventil/ Becken im HAND stellen
        private void ventilBecken1FensterHand_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            ventilHand = true;

            brush2.Color = BUTTON_AKTIV;
            ventilBecken1FensterHand.Background = brush2;

            brush1.Color = BUTTON_N_AKTIV;
            ventilBecken1FensterAuto.Background = brush1;

            ventilBecken1Hand.Visibility = System.Windows.Visibility.Visible;
        }
        // Anlage AUS
        private void anlageAus_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            brush2.Color = BUTTON_N_AKTIV;
            anlageFensterEin.Background = brush2;

            brush1.Color = BUTTON_AKTIV;
            anlageFensterAus.Background = brush1;

            // The next tick switches off the pump and the valve unless they are in manual mode.
            anlageEin = false;
        }
        // Anlage EIN
        private void anlageEin_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            var brush2 = new SolidColorBrush();

            brush2.Color = BUTTON_AKTIV;
            anlageFensterEin.Background = brush2;

            brush1.Color = BUTTON_N_AKTIV;
            anlageFensterAus.Background = brush1;

            // The devices start only on the next tick, at most 500 ms later.
            anlageEin = true;
        }
         // Anlagentimer starten, Anlagentimer ist vom type "DispatcherTimer" und wird im ctor konfiguriert.
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // The timer starts only once the layout is loaded, because every tick writes to named
            // elements.
            timerAnlage.Start(); // to start the timer
        }

        // Tankwagen einschalten, funktioniert nur solange kein "tankwagenEin = true" ist.
        // Siehe Methode timerAnlage_Tick
        private void befuellenTankEin_Click(object sender, RoutedEventArgs e)
        {
            var brush1 = new SolidColorBrush();
            brush1.Color = BUTTON_AKTIV;
            befuellenTankEin.Background = brush1;

            // The tick clears this flag again as soon as LSH001 reports the tank full.
            tankwagenEin = true;
        }




    }
}

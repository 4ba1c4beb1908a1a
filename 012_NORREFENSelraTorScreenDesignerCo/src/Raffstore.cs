/*
 * Defines a MultiView control whose Items form a fixed ladder of eleven layers keyed 0, 10, … 100.
 * The foreground and background images come from resources and are loaded once by the static
 * constructor into static fields. Every instance builds its layers from those same Image objects.
 * The instance constructor sets name and size, then builds the default layers only when Items is
 * still empty. ResetItems rebuilds the same default ladder, discarding any edits to Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Designer(typeof(ControlDesigner))]
    [ToolboxBitmap(typeof(Raffstore), "Raffstore.ico")]
    [Category("General")]
    [Serializable]
    public class Raffstore:MultiView
    {
        /// <summary>
        /// Foreground images for steps 10 through 100; step 0 has none.
        /// </summary>
        private static readonly Image Raffstore10;
        private static readonly Image Raffstore20;
        private static readonly Image Raffstore30;
        private static readonly Image Raffstore40;
        private static readonly Image Raffstore50;
        private static readonly Image Raffstore60;
        private static readonly Image Raffstore70;
        private static readonly Image Raffstore80;
        private static readonly Image Raffstore90;
        private static readonly Image Raffstore100;

        /// <summary>
        /// Background images for steps 0 through 90; step 100 has none.
        /// </summary>
        private static readonly Image RaffstoreBackground0;
        private static readonly Image RaffstoreBackground10;
        private static readonly Image RaffstoreBackground20;
        private static readonly Image RaffstoreBackground30;
        private static readonly Image RaffstoreBackground40;
        private static readonly Image RaffstoreBackground50;
        private static readonly Image RaffstoreBackground60;
        private static readonly Image RaffstoreBackground70;
        private static readonly Image RaffstoreBackground80;
        private static readonly Image RaffstoreBackground90;
         

        /// <summary>
        /// Restores the default ladder by building a new collection rather than editing the
        /// existing one.
        /// </summary>
        public override void ResetItems()
        {
            this.CreateItems();
        }

        public Raffstore()
        {
            this.InitializeComponent();

            // Layers already present in Items are kept; defaults are added only when it is empty.
            if (this.Items.Count == 0)
                this.CreateItems();
        }

        private void CreateItems()
        {
            // A new collection replaces the old one, so code still holding the previous collection
            // keeps its old layers.
            this.Items = new LayerCollection();

            // Each step from 10 to 90 passes its foreground image twice, followed by its matching
            // background, for example 50 → Raffstore50, Raffstore50, RaffstoreBackground50. The
            // ends differ: step 0 has two nulls and a background, while step 100 has its
            // foreground twice and a null background. All eleven layers pass true as the last
            // argument.
            var range = new List<Layer>
                        {
                          new Layer(0,null,null,RaffstoreBackground0,true),
                          new Layer(10,Raffstore10,Raffstore10,RaffstoreBackground10,true),
                          new Layer(20,Raffstore20,Raffstore20,RaffstoreBackground20,true),
                          new Layer(30,Raffstore30,Raffstore30,RaffstoreBackground30,true),
                          new Layer(40,Raffstore40,Raffstore40,RaffstoreBackground40,true),
                          new Layer(50,Raffstore50,Raffstore50,RaffstoreBackground50,true),
                          new Layer(60,Raffstore60,Raffstore60,RaffstoreBackground60,true),
                          new Layer(70,Raffstore70,Raffstore70,RaffstoreBackground70,true),
                          new Layer(80,Raffstore80,Raffstore80,RaffstoreBackground80,true),
                          new Layer(90,Raffstore90,Raffstore90,RaffstoreBackground90,true),
                          new Layer(100,Raffstore100,Raffstore100,null,true)
                        };

            // Layers are added in ascending key order, from 0 up to 100.
            this.Items.AddRange(range);
        }

        /// <summary>
        /// Sets the default control size of 84 by 120 and the name "Raffstore" inside a suspended
        /// layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(84, 120);
            this.Name = "Raffstore";
            this.ResumeLayout(false);
            
        }

        /// <summary>
        /// Runs once before the first use of the type, so every field is set before any instance
        /// constructor calls CreateItems.
        /// </summary>
        static Raffstore()
        {
            Raffstore10 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_10;
            Raffstore20 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_20;
            Raffstore30 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_30;
            Raffstore40 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_40;
            Raffstore50 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_50;
            Raffstore60 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_60;
            Raffstore70 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_70;
            Raffstore80 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_80;
            Raffstore90 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_90;
            Raffstore100 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_100;

            // Step 0 is loaded on its own because it has only a background image, with no matching
            // foreground.
            RaffstoreBackground0 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_0_Background;

            RaffstoreBackground10 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_10_Background;
            RaffstoreBackground20 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_20_Background;
            RaffstoreBackground30 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_30_Background;
            RaffstoreBackground40 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_40_Background;
            RaffstoreBackground50 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_50_Background;
            RaffstoreBackground60 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_60_Background;
            RaffstoreBackground70 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_70_Background;
            RaffstoreBackground80 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_80_Background;
            RaffstoreBackground90 = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Raffstore_90_Background;
        }
    }
}

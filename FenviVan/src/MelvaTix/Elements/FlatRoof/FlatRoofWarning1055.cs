/*
 * Modal warning window that shows a given message and caption; the flat roof constructor reads
 * CallAgain afterwards, which stays true unless the checkbox was ticked.
 */
using System;
using System.Windows.Forms;




namespace FenviVan.MelvaTix.Elements.FlatRoof
    {
    public  partial class FlatRoofWarning1055 : Form
        {
        public FlatRoofWarning1055()
            {
            InitializeComponent();
            }
        public FlatRoofWarning1055(String msg, String caption)
            {
            InitializeComponent();
            this.Text = caption;
            lbMessage.Text = msg;
            }
        public bool CallAgain
            {
            get { return chkDontCallAgain.Checked==false; }
            }
        }
    }

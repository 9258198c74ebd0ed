/*
 * Wraps an opening-construction element for a list or combo box, keeping the element's type name
 * as display text that ToString returns. Two items are equal only when their texts match ignoring
 * case and they hold the very same element instance.
 */
namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    public class ElementComboItem
    {
        private readonly string text;

        private readonly Brivelin.CyAEC.Elements.OpeningConstruction.ElementBase element;

        public ElementComboItem(Brivelin.CyAEC.Elements.OpeningConstruction.ElementBase element)
        {
            this.element = element;
            // The type name is read once, here, so later changes to it are not shown; element must
            // not be null, because GetTypeName is called on it.
            this.text = element.GetTypeName();
        }

        public string Text
        {
            get
            {
                return this.text;
            }
        }

        public Brivelin.CyAEC.Elements.OpeningConstruction.ElementBase Element
        {
            get
            {
                return this.element;
            }
        }

        public override string ToString()
        {
            return this.text;
        }

        public override bool Equals(object obj)
        {
            if ((object.ReferenceEquals(obj, this)))
            {
                return true;
            }
            if ((object.ReferenceEquals(obj, null)))
            {
                return false;
            }
            ElementComboItem other = (obj) as ElementComboItem;
            if ((object.ReferenceEquals(other, null)))
            {
                return false;
            }
            // Both tests must pass: the text comparison ignores case, but the elements must be the
            // same reference, not merely equal.
            return (((string.Compare(this.text, other.text, true) == 0) && (object.ReferenceEquals(this.element, other.element))));
        }

        public override int GetHashCode()
        {
            // XORs the text's hash with the element's hash, so both fields take part, as they do
            // in Equals.
            return ((this.text.GetHashCode() ^ (this.element.GetHashCode())));
        }
    }
}

namespace Showcaseview {
}
